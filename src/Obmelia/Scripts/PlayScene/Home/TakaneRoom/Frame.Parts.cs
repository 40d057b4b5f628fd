namespace Obmelia.PlayScene.Home.TakaneRoom
{
    public partial class Frame
    {
        // The timeline whose frame hangs on the wall (none at first).
        public FrameID CurrentFrame { get; set; }

        // The home's multiverse, where the frame's timelines are changed.
        public Multiverse Home => MultiverseSystem.CurrentMultiverse;
    }
}
