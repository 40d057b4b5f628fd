namespace Obmelia.PlayScene.Home
{
    // The home as the rooms ask about it: the home spot, its current room, and the "stuck" flag that closes rooms.
    public class HomeManager : Singleton<HomeManager>
    {
        // Set while the player is stuck in a looping scene; rooms refuse entry then.
        public bool SimpleDeadloop { get; set; }

        public Home Home => SpotManager.Instance != null && SpotManager.Instance._spots.TryGetValue(SpotID.Home, out var spot) ? spot as Home : null;

        public HomeRoom CurrentRoom => Home != null && Home._rooms.TryGetValue(Home.CurrentRoom, out var room) ? room : null;

        public RoomID LivingRoom => RoomID.LivingRoom;

        public void RegisterActionTimeline(DG.Tweening.Sequence sequence) => Home?.RegisterActionTimeline(sequence);

        public Home instance => Home;

        readonly System.Collections.Generic.Dictionary<System.Type, object> _gameStateGroups = new();

        public T GetGameStateGroup<T>() where T : class, new() =>
            (T)(_gameStateGroups.TryGetValue(typeof(T), out var group) ? group : _gameStateGroups[typeof(T)] = new T());

        public static RoomID LocalLastEnteredRoom => Instance.Home != null ? Instance.Home.PrevRoom : RoomID.None;
    }
}
