namespace Obmelia.PlayScene.Event
{
    // The camera follows a character to the spot
    public class TransitionCameraEvent
    {
        public readonly SpotID SpotID;

        public TransitionCameraEvent(SpotID spotID) => SpotID = spotID;
    }
}
