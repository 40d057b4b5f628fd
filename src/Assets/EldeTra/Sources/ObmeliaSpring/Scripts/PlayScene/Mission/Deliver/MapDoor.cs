using R3;

namespace Obmelia.PlayScene.Mission.Deliver
{
    // A door of a spot (the shrine's gate)
    public class MapDoor
    {
        public readonly ReactiveProperty<DoorState> doorState = new(DoorState.Closed);

        public void Open() => doorState.Value = DoorState.Open;
    }
}
