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

        public void DailyProcess()
        {
        }
    }
}
