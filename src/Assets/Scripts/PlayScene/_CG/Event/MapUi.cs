namespace Obmelia.GameSystem
{
    // The map UI as the CG events see it: its event flower layer
    public class MapUi
    {
        public EventMapFlowerUi _eventMapFlowerUi = new();
    }
}
