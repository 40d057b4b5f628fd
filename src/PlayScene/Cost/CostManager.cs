/*
 * Keeps the game's costs, one CostBase per CostID, and publishes changes to them. Init builds four
 * costs and hands each its ID. The accessor and change methods look costs up by indexer, so an
 * unregistered ID throws. GainCost, UseCost and RefreshCostAmount delegate to the cost, and only
 * when it reports success do they push the before and after amounts to that ID's observable, which
 * OnCostAmountModified creates on first request. Timed and daily ticks are forwarded to every
 * cost.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Obmelia.PlayScene.Cost;
using Evlevex.PlayScene;
using Steamworks.Data;

namespace Obmelia.PlayScene
{
    public partial struct CostAmountModifyData
    {
        /// <summary>
        /// Both amounts are read from the cost right after a successful change: PrevAmount from
        /// PrevHaveAmount and AfterAmount from HaveAmount.
        /// </summary>
        public int PrevAmount;
        public int AfterAmount;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CostAmountModifyData(int prevAmount, int afterAmount)
        {
            PrevAmount = prevAmount;
            AfterAmount = afterAmount;
        }
    }

    public partial class CostManager : OdinSingleton<CostManager>, IInitializable, ITimelyProcess, IDailyProcess
    {
        public Dictionary<CostID, CostBase> _concreteCosts = new Dictionary<CostID, CostBase>();

        /// <summary>
        /// Created per ID only on request; a change to a cost that nobody has asked a stream for is
        /// not published.
        /// </summary>
        public readonly Dictionary<CostID, Observable<CostAmountModifyData>> _onCostAmountModified = new();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IObservable<CostAmountModifyData> OnCostAmountModified(CostID costID)
        {
            // Creating the observable here lets subscribers register before any change happens;
            // later requests get the same instance.
            if(!_onCostAmountModified.ContainsKey(costID))
                _onCostAmountModified.Add(costID, new Observable<CostAmountModifyData>());

            return _onCostAmountModified[costID];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
            _concreteCosts = new Dictionary<CostID, CostBase>();

            // Level gets its own constructor arguments; every cost then receives its ID through
            // Init, in insertion order.
            _concreteCosts.Add(CostID.Level, new Level(CostID.Level, initHaveCost: 1, calculable: 2));
            _concreteCosts.Add(CostID.Gold, new Gold());
            _concreteCosts.Add(CostID.AP, new AP());
            _concreteCosts.Add(CostID.Vitality, new Vitality());
            foreach (KeyValuePair<CostID, CostBase> cost in _concreteCosts)
                cost.Value.Init(cost.Key);
        
            ResetSubject();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetSubject()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Name(CostID costID) => _concreteCosts[costID].Name;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetHaveAmount(CostID costID)
        {
            // Throws KeyNotFoundException before Init or for an unregistered ID, as the other
            // lookups here do.
            return _concreteCosts[costID].HaveAmount;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetMaxAmount(CostID costID)
        {
            return _concreteCosts[costID].MaxAmount;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IncreaseLimit(CostID costID, int amount)
        {
            CostBase cost = _concreteCosts[costID];

            return cost.IncreaseLimit(amount);
        }

        /// <summary>
        /// For Level this returns false without refreshing anything or notifying anyone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RefreshCostAmount(CostID costID)
        {
            // 레벨은 변경 방식이 다르니 스킵
            if(costID == CostID.Level)
                return false;

            CostBase cost = _concreteCosts[costID];

            bool result = cost.RefreshHaveCost();

            // Published only when RefreshHaveCost returns true.
            if(result && _onCostAmountModified.TryGetValue(costID, out Observable<CostAmountModifyData> subject))
                subject.Value = new CostAmountModifyData(cost.PrevHaveAmount, cost.HaveAmount) { Type = costID };

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GainCost(CostID costID, int amount)
        {
            CostBase cost = _concreteCosts[costID];

            bool result = cost.GainCost(amount);

            if(result && _onCostAmountModified.TryGetValue(costID, out Observable<CostAmountModifyData> subject))
                subject.Value = new CostAmountModifyData(cost.PrevHaveAmount, cost.HaveAmount) { Type = costID };

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UseCost(CostID costID, int amount)
        {
            CostBase cost = _concreteCosts[costID];

            // A failed spend returns false and notifies no one. A successful spend publishes
            // PrevHaveAmount and HaveAmount, so spending one from 3 shows up as (3, 2) when
            // PrevHaveAmount holds the amount from before the spend.
            bool result = cost.UseCost(amount);

            if(result && _onCostAmountModified.TryGetValue(costID, out Observable<CostAmountModifyData> subject))
                subject.Value = new CostAmountModifyData(cost.PrevHaveAmount, cost.HaveAmount) { Type = costID };

            return result;
        }

        /// <summary>
        /// 재화를 특정 값으로 설정합니다. 오직 테스트를 위해서만 사용하십시오.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SetCost(CostID costID, int amount)
        {
            // Always returns true and publishes nothing, so observers of this cost do not see the
            // new amount.
            CostBase cost = _concreteCosts[costID];

            cost.SetCost(amount);

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TimelyProcess()
        {
            // Each cost runs its own timed step, in the dictionary's enumeration order.
            foreach(KeyValuePair<CostID, CostBase> cost in _concreteCosts)
                cost.Value.TimelyProcess();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DailyProcess()
        {
            // Same forwarding, for the daily step.
            foreach(KeyValuePair<CostID, CostBase> cost in _concreteCosts)
                cost.Value.DailyProcess();
        }
    }

}
