namespace Obmelia.PlayScene
{
    // The HUD's cost kinds; cast from CostID, so the values follow it
    public enum PlayHudCost
    {
        /// <summary>
        /// Each value equals its CostID value, so casting between the two types keeps the kind.
        /// </summary>
        Gold = CostID.Gold,
        Level = CostID.Level,
        SP = CostID.SP,
        Time = CostID.Time,
        Attraction = CostID.Attraction,
        Seed = CostID.Seed,
    }
}
