namespace Obmelia.PlayScene.Event
{
    // The player's vitality as the events raise it: gained up to its maximum; answers what was really gained
    public class PlayersUIManager
    {
        public static readonly PlayersUIManager Instance = new();

        public int IncreaseVitality(int value)
        {
            var costs = CostManager.Instance;
            if (costs == null) return 0;
            int before = costs.GetHaveAmount(CostID.Vitality);
            // Asks only for the room left. With 90 of 100 and 30 offered, 10 is gained and 10
            // returned. The answer is measured after the gain.
            costs.GainCost(CostID.Vitality, System.Math.Min(value, costs.GetMaxAmount(CostID.Vitality) - before));
            return costs.GetHaveAmount(CostID.Vitality) - before;
        }
    }
}
