using System;

namespace Obmelia.PlayScene.Cost
{
    public interface ICost
    {
        string Name { get; }
        int MaxAmount { get; }
        int HaveAmount { get; }
    }

    // The amount a cost holds (kept in the save data) and the room added above its base max
    public partial class CostBase
    {
        public class CostCore
        {
            public readonly CostBase _owner;
            public CostID _id;
            public int Limit;

            public CostCore(CostBase owner) => _owner = owner;

            // The amount lives in the save data, so every reader (shops, the skill window) sees the same gold
            public int Amount
            {
                get => DataRepositoryManager.Instance.GetCostData(_id)?.Amount ?? 0;
                set => DataRepositoryManager.Instance.UpdateCostData(new CostDTO(_id, value));
            }

            public void Init(string key) => _id = Enum.Parse<CostID>(key);

            // Fails when the amount would go below zero; a gain stops at the max
            public bool Do(int delta)
            {
                int amount = Amount;
                long next = (long)amount + delta;
                if (next < 0) return false;
                Amount = (int)Math.Min(next, Math.Max(_owner.MaxAmount, amount));
                return true;
            }

            public bool IncreaseLimit(int amount)
            {
                if (Limit + amount < 0) return false;
                int prevMax = _owner.MaxAmount;
                Limit += amount;
                if (Amount > _owner.MaxAmount) Do(_owner.MaxAmount - Amount);
                CostManager.Instance?.NotifyLimitModified(_id, prevMax, _owner.MaxAmount);
                return true;
            }
        }

        public CostCore _core;
        public CostCore Core => _core ??= new CostCore(this);

        public int PrevHaveAmount { get; set; }

        public bool UseCost(int amount)
        {
            PrevHaveAmount = HaveAmount;
            return amount >= 0 && Use(amount);
        }

        public bool GainCost(int amount)
        {
            PrevHaveAmount = HaveAmount;
            return amount >= 0 && Gain(amount);
        }

        public bool SetCost(int amount)
        {
            PrevHaveAmount = HaveAmount;
            return Set(Math.Max(0, amount));
        }

        // Fills the cost up to its max; true when it changed
        public bool RefreshHaveCost()
        {
            PrevHaveAmount = HaveAmount;
            return MaxAmount != int.MaxValue && HaveAmount < MaxAmount && Set(MaxAmount);
        }

        public void TimelyProcess()
        {
            PrevHaveAmount = HaveAmount;
            if (this is ITimelyProcess process) process.TimelyProcess();
            CostManager.Instance?.NotifyModified(_costID);
        }

        public void DailyProcess()
        {
            PrevHaveAmount = HaveAmount;
            if (this is IDailyProcess process) process.DailyProcess();
            CostManager.Instance?.NotifyModified(_costID);
        }
    }
}
