using System;
using Obmelia.PlayScene.Mission;

namespace Obmelia.PlayScene
{
    // A gold change between two owners asked for by a mission (e.g. paying back the store)
    public partial struct CostAmountModifyData
    {
        public CommonData.OwnerID From, To;
        public Action OnModified, OnRefused;

        public CostAmountModifyData(int amount, CommonData.OwnerID from, CommonData.OwnerID to, Action onModified, Action onRefused) : this(CurrencyType.Gold, 0)
        {
            _amount = amount;
            (From, To, OnModified, OnRefused) = (from, to, onModified, onRefused);
        }

        // The player's gold changes by Amount; a payment the player can't afford is refused
        public void Apply()
        {
            var costs = CostManager.Instance;
            bool done = costs != null && (Amount >= 0 ? costs.GainCost(CostID.Gold, Amount) : costs.UseCost(CostID.Gold, -Amount));
            (done ? OnModified : OnRefused)?.Invoke();
            ModifyEndCallback?.Invoke(costs != null ? costs.GetHaveAmount(CostID.Gold) : 0);
        }
    }
}
