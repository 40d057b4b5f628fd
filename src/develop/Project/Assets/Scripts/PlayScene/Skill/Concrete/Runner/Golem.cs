namespace Obmelia.PlayScene.Status
{
    // The player's body: the max vitality that training skills raise (the vitality cost's limit)
    public static class Golem
    {
        public const int MaxMaxVitality = Cost.Vitality.BaseMaxAmount * 2;

        public static int MaxVitality
        {
            get => CostManager.Instance.GetMaxAmount(CostID.Vitality);
            set => CostManager.Instance.IncreaseLimit(CostID.Vitality, value - MaxVitality);
        }
    }
}
