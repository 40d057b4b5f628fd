using UnityEngine;

namespace Obmelia.PlayScene.Cost
{
    public class Vitality : CostBase, IDailyProcess
    {
        public const int BaseMaxAmount = 50;
        public const int BaseDailyIncreaseAmount = 50;
        
        public override string Name => _costID.ToString();
        public override int MaxAmount => BaseMaxAmount;
        public int DailyIncreaseAmount => BaseDailyIncreaseAmount;

        public override bool Gain(int amount)
        {
            bool success = base.Gain(amount);
            return success;
        }

        public void DailyProcess()
        {
        }
    }
}
