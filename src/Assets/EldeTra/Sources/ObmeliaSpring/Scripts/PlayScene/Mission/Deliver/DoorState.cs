namespace Obmelia.PlayScene.Mission.Deliver
{
    // A door of the map
    public enum DoorState
    {
        Closed, Open,
    }
}
