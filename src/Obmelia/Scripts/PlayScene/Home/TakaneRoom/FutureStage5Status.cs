namespace Obmelia.PlayScene.Home
{
    // The fifth stage in the future: whether the room's frame hangs there.
    public class FutureStage5Status
    {
        public bool HasRoomFrame;
    }
}
