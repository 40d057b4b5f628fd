/*
 * Action points are capped at 3 plus Core.Limit, so a Limit of 2 gives 5; each TimelyProcess tick
 * adds one point only while fewer than one is held.
 */
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Cost
{
    public class AP : CostBase, ITimelyProcess
    {
        public const int BaseMaxAmount = 3;
        public override string Name => _costID.ToString();
        public override int MaxAmount => BaseMaxAmount + Core.Limit;

        public override bool Use(int amount)
        {
            bool success = base.Use(amount);
            return success;
        }

        public void TimelyProcess()
        {
            if (base.HaveAmount < 1)
            {
                Gain(1);
            }
        }
    }
}
