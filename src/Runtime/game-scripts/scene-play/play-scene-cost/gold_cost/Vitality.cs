/*
 * Vitality resource capped at 50 plus Core.Limit that gains a flat 50 on each DailyProcess;
 * FillVitality hands the refill for the Vitality ID to CostManager.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Cost
{
    public class Vitality : CostBase, IDailyProcess
    {
        public const int BaseMaxAmount = 50;
        public const int BaseDailyIncreaseAmount = 50;
        
        public override string Name => _costID.ToString();
        /// <summary>
        /// With a Limit of 10, MaxAmount is 60.
        /// </summary>
        public override int MaxAmount => BaseMaxAmount + Core.Limit;
        public int DailyIncreaseAmount => BaseDailyIncreaseAmount;

        public static bool FillVitality() => CostManager.Instance.RefreshCostAmount(CostID.Vitality);

        public override bool Gain(int amount)
        {
            bool success = base.Gain(amount);
            return success;
        }

        // A night's sleep restores the vitality
        public void DailyProcess()
        {
            Gain(DailyIncreaseAmount);
        }
    }
}
