namespace Obmelia.GameSystem
{
    // The panning range of the event camera (0 = no panning)
    public class EventCameraPanning
    {
        public float PanRange;

        public void SetPanRange(float range) => PanRange = range;
    }
}
