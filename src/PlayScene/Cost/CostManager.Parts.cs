using System.Collections.Generic;
using System;

namespace Obmelia.PlayScene
{
    public enum CurrencyType
    {
        Gold = CostID.Gold,
    }

    // What a cost change tells its observers (the HUD, shops, missions)
    public partial struct CostAmountModifyData
    {
        // A change of a currency by an amount (0: just show the current amount)
        public CostAmountModifyData(CurrencyType type, int amount) : this()
        {
            Type = (CostID)type;
            AfterAmount = CostManager.Instance != null && CostManager.Instance._concreteCosts.TryGetValue(Type, out var cost) ? cost.HaveAmount : 0;
            PrevAmount = AfterAmount - amount;
        }

        public CostID Type;
        public int ChangeCostAmountOwnerID;
        public Action<int> ModifyEndCallback;
        public int? _amount;

        public int Amount { get => _amount ?? AfterAmount - PrevAmount; set => _amount = value; }
        public int BeforeCostAmount => PrevAmount;
        public int CostAmount => AfterAmount;
    }

    public partial class CostManager
    {
        public static CostManager I => Instance;

        public bool CanUseCost(CostID costID, int amount) => _concreteCosts.TryGetValue(costID, out var cost) && cost.HaveAmount >= amount;

        // The max of a cost changed (CostBase.IncreaseLimit: a skill or buff); the HUD shows the new max (CommonUIManager.UpdateMaxApCost/UpdateMaxHpCost)
        public readonly Dictionary<CostID, Observable<CostAmountModifyData>> _onCostLimitModified = new();

        public IObservable<CostAmountModifyData> OnCostLimitModified(CostID costID) =>
            _onCostLimitModified.TryGetValue(costID, out var subject) ? subject : _onCostLimitModified[costID] = new Observable<CostAmountModifyData>();

        public void NotifyLimitModified(CostID costID, int prevMax, int max)
        {
            if (prevMax != max && _onCostLimitModified.TryGetValue(costID, out var subject))
                subject.Value = new CostAmountModifyData(prevMax, max) { Type = costID };
        }

        // Tells the observers of a cost when a time or day process changed it
        public void NotifyModified(CostID costID)
        {
            if (!_concreteCosts.TryGetValue(costID, out var cost) || cost.PrevHaveAmount == cost.HaveAmount) return;
            if (_onCostAmountModified.TryGetValue(costID, out var subject))
                subject.Value = new CostAmountModifyData(cost.PrevHaveAmount, cost.HaveAmount) { Type = costID };
        }
    }
}
