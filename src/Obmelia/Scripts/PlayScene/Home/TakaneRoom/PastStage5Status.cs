namespace Obmelia.PlayScene.Home
{
    // The fifth stage in the past: whether the room's frame hangs there.
    public class PastStage5Status
    {
        public bool HasRoomFrame;
    }
}
