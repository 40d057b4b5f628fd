/*
 * Runs the backyard farm plots. Each plot's saved record (state, crop, seed day) lives in
 * DataRepositoryManager, while _farms maps each FarmID to the scene Farm that shows it. Interact
 * sends a click to buying, seeding or harvesting based on the plot's state. Every state change
 * goes through SetFarmState, which saves the record, tracks grown crops in BloomItemList and
 * redraws the plot. Growth is driven by time: time changes, day changes and loading play data all
 * rerun TimelyGrowProcess.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using System;
using System.Linq;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.LightHouse.Backyard
{
    public partial class FarmHandler : MonoBehaviourSingleton<FarmHandler>, IInitializable, ISubscriber, IPlayDataApply
    {
        /// <summary>
        /// Scene Farm objects keyed by plot ID; the key set is the full plot list that expansion
        /// and RemainFarm count against.
        /// </summary>
        [UnityEngine.SerializeField]
        public SerializedDictionary<FarmID, Farm> _farms;
        /// <summary>
        /// Weighted table that Pick draws the base harvest amount from.
        /// </summary>
        public readonly System.Collections.Generic.List<RandomData<int>> CropAmountRandomDatas;
        /// <summary>
        /// Backing store of RemainFarm; it is static, so every instance shares the value.
        /// </summary>
        public static int _remainFarm;
        #region Crop Response
        /// <summary>
        /// Vitality charged in Interact to seed an empty plot; if it can't be paid, nothing is
        /// seeded.
        /// </summary>
        public const int NeedVitality = 5;
        #endregion
        public System.Collections.Generic.List<RandomData<ItemID>> CropSeedRandoDatas
        {
            get => _cropSeedRandomDatas;
        }

        // 1 to 3 crops a plot, plus the FarmGetAmountIncrease buff
        public int GetCropAmount => Pick(CropAmountRandomDatas) + Buff.BuffManager.Instance.Value(BuffID.FarmGetAmountIncrease);


        #region Farm Expand

        /// <summary>
        /// Number of plots not yet bought, e.g. 6 plots in _farms with 2 available leaves 4; it is
        /// recomputed in ApplyPlayData and after each purchase.
        /// </summary>
        public static int RemainFarm
        {
            get => _remainFarm;
            set => _remainFarm = value;
        }
        /// <summary>
        /// The price grows with the plots already owned: with an ExpandGoldUnit of 100 and 3
        /// available plots, the next plot costs 300.
        /// </summary>
        public int NeedGoldToExpand => ExpandGoldUnit * DataRepositoryManager.Instance.GetFarmEquipData().AvailableFarmIDs.Count;

        #endregion
        
        public void Init()
        {
            foreach (var pair in _farms) pair.Value.Init(this, pair.Key);
        }

        #region ISubscriber Interface
        public void SubscribeObserver()
        {
            foreach (var farm in _farms.Values) farm.SubscribeObserver();
            // Any time-of-day change reruns the grow check, so a seeded plot turns Grown at the
            // first change after the day advances.
            TimeManager.Instance.OnTimeChanged.Subscribe(new Observer<TimeID> { _name = nameof(FarmHandler), _action = OnTimeChanged });
            TimeManager.Instance.OnDayChanged.Subscribe(new Observer<int> { _name = nameof(FarmHandler), _action = _ => DailyGrowProcess() });
            // Inventory changes are forwarded to EventManager as OnInventoryUpdate triggers that
            // carry the changed item ID.
            ItemManager.Instance.OnItemIHaveChange.Subscribe(new Observer<ItemID> { _name = nameof(FarmHandler),
                _action = itemID => EventManager.ItemUpdateNotifier.Notify(EventTrigger.TriggerType.OnInventoryUpdate, itemID) });
        }
        #endregion
        
        #region IPlayDataApply Interface
        public void ApplyPlayData()
        {
            // The locked count is taken from saved data before plots are grown and redrawn.
            RemainFarm = _farms.Count - DataRepositoryManager.Instance.GetFarmEquipData().AvailableFarmIDs.Count;
            TimelyGrowProcess();
            foreach (var farmID in _farms.Keys) RefreshFarm(farmID);
        }
        #endregion
        
        public Sprite GetFarmSprite(FarmID farmID)
        {
            var data = DataRepositoryManager.Instance.GetFarmData(farmID);
            // Unavailable plots use Locked, Grown appends the crop ID, and any other state falls
            // back to Empty.
            var name = !IsAvailable(farmID) ? "Locked" : data.State switch { FarmState.Seeded => "Seeded", FarmState.Grown => $"Grown_{data.CropID}", _ => "Empty" };
            return Resources.Load<Sprite>($"Images/Farm/{name}");
        }

        #region Farm Interact

        public bool ExpandFarm()
            => ExpandFarm(FarmID.None);
        // Gold buys the next plot (FarmID.None: the first locked one)
        public bool ExpandFarm(FarmID farmID)
        {
            var equip = DataRepositoryManager.Instance.GetFarmEquipData();
            // Picks the lowest FarmID not yet available. DefaultIfEmpty yields FarmID.None when
            // every plot is owned, so Min does not throw on an empty sequence.
            if (farmID == FarmID.None) farmID = _farms.Keys.Where(id => !equip.AvailableFarmIDs.Contains(id)).DefaultIfEmpty(FarmID.None).Min();
            if (farmID == FarmID.None || equip.AvailableFarmIDs.Contains(farmID)) return false;
            // Gold is charged only after the target is validated; if payment fails, the equip data
            // is left unchanged.
            if (!CostManager.Instance.UseCost(CostID.Gold, NeedGoldToExpand)) return false;

            equip.AvailableFarmIDs.Add(farmID);
            DataRepositoryManager.Instance.UpdateFarmEquipData(equip);
            RemainFarm = _farms.Count - equip.AvailableFarmIDs.Count;
            SetFarmState(farmID, FarmState.Empty);
            return true;
        }

        // A locked plot is bought, an empty one seeded, a grown one harvested
        public bool Interact(FarmID farmID)
        {
            // Clicking a locked plot tries to buy that exact plot, not the lowest locked one.
            if (!IsAvailable(farmID)) return ExpandFarm(farmID);
            var data = DataRepositoryManager.Instance.GetFarmData(farmID);
            switch (data.State)
            {
                case FarmState.Grown:
                    // Read once, because each read of GetCropAmount draws a new random value.
                    var amount = GetCropAmount;
                    ItemManager.Instance.IncreaseIHave(data.CropID, amount);
                    _farmData.CurrentItemID = data.CropID;
                    // Removes the crop from the bloom list that SetFarmState filled when the plot
                    // turned Grown.
                    _farmData.BloomItemList.Remove(data.CropID);
                    _currentItemFarm = _farms[farmID];
                    // CropID is cleared and saved before the state change, because SetFarmState
                    // fetches the record again from the repository.
                    data.CropID = ItemID.None;
                    DataRepositoryManager.Instance.UpdateFarmData(data);
                    SetFarmState(farmID, FarmState.Empty);
                    return true;
                case FarmState.Seeded:
                    // A growing plot ignores clicks and costs nothing.
                    return false;
                default:
                    // Empty and any other state cost vitality before seeding; a failed payment
                    // leaves the plot untouched.
                    if (!CostManager.Instance.UseCost(CostID.Vitality, NeedVitality)) return false;
                    SeedCrop(farmID);
                    return true;
            }
        }
        
        public void SeedCrop(FarmID farmID)
        {
            var data = DataRepositoryManager.Instance.GetFarmData(farmID);
            // The crop is drawn from the seed table and stamped with the current day and time; the
            // grow check reads only SeedDay.
            data.CropID = Pick(CropSeedRandoDatas);
            data.SeedDay = TimeManager.Instance.CurrentDay;
            data.SeedTime = TimeManager.Instance.CurrentTime;
            DataRepositoryManager.Instance.UpdateFarmData(data);
            SetFarmState(farmID, FarmState.Seeded);
        }

        #endregion
        
        
        
        #region Process Farm

        // A crop is ready from the day after its seeding
        public void TimelyGrowProcess()
        {
            // Only Seeded plots change, so repeated calls are harmless. For example, a plot seeded
            // on day 3 stays Seeded through day 3 and turns Grown at the first check on day 4.
            foreach (var pair in DataRepositoryManager.Instance.GetFarmDatas())
                if (pair.Value.State == FarmState.Seeded && TimeManager.Instance.CurrentDay > pair.Value.SeedDay) SetFarmState(pair.Key, FarmState.Grown);
        }
        public void DailyGrowProcess() => TimelyGrowProcess();

        #endregion
        
        public void SetFarmState(FarmID farmID, FarmState state)
        {
            var data = DataRepositoryManager.Instance.GetFarmData(farmID);
            // Unknown plot IDs are ignored, with no save or redraw.
            if (data == null) return;
            data.State = state;
            DataRepositoryManager.Instance.UpdateFarmData(data);
            // The bloom list holds each grown crop ID once, however many plots grow it.
            if (state == FarmState.Grown && !_farmData.BloomItemList.Contains(data.CropID)) _farmData.BloomItemList.Add(data.CropID);
            RefreshFarm(farmID);
        }

        #region Callback

        public void OnTimeChanged(TimeID timeID)
        => TimelyGrowProcess();

        /// <summary>
        /// Reruns the same grow check as the time callbacks.
        /// </summary>
        public void OnMissionChanged(MissionID missionID)
        => TimelyGrowProcess();

        #endregion
    }
}
