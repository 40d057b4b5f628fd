namespace Obmelia.PlayScene
{
    // Locks parts of the play scene while a tutorial or a full-screen content runs.
    public class TutorialManager : Singleton<TutorialManager>
    {
        public static TutorialManager I => Instance;

        public bool LockPlayScene { get; set; }
        public bool LockZoomScroll { get; set; }
    }
}
