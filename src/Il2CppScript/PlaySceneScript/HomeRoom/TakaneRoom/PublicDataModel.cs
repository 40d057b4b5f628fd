namespace Obmelia.PlayScene.Home
{
    // The home objects' view of the play: the clock, the housework mission and the home's spots. Kept for one play scene.
    public class PublicDataModel
    {
        static PublicDataModel _instance;

        public PlayManager _owner;

        public static PublicDataModel instance =>
            _instance != null && _instance._owner == PlayManager.Instance ? _instance : _instance = new PublicDataModel { _owner = PlayManager.Instance };

        public HomeUserData UserData { get; } = new();
    }
}
