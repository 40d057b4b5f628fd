namespace Obmelia.PlayScene.Home
{
    // The fifth stage in the present: whether the frame is hung and in use.
    public class PresentStage5Status
    {
        public bool HasRoomFrame;
        public bool IsUsingBed;
    }
}
