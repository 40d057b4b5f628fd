/*
 * Gold resource whose MaxAmount is int.MaxValue; DailyProcess adds the day's buff value.
 */
namespace Obmelia.PlayScene.Cost
{
    public class Gold : CostBase, IDailyProcess
    {
        public override string Name => _costID.ToString();
        public override int MaxAmount => int.MaxValue;

        public override bool Gain(int amount)
        {
            bool success = base.Gain(amount);

            return success;
        }

        // Income of the day from the skills' daily gold buff
        public void DailyProcess()
        {
            int income = Buff.BuffManager.Instance.Value(BuffID.DailyGetGold);
            // A zero or negative buff value adds nothing, because Gain is skipped.
            if (income > 0) Gain(income);
        }
    }
}
