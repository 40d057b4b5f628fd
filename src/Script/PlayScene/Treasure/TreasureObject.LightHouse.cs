namespace Obmelia.PlayScene
{
    public partial class TreasureObject : ITimelyRefresh
    {
        // Closed while its treasure can still be found today
        public TreasureBoxDTO.State CurrentState => TreasureObjectHandler._treasureObjectStateDatas.TryGetValue(this, out var state) && !state.Available
            ? TreasureBoxDTO.State.Opened : TreasureBoxDTO.State.Closed;
    }
}
