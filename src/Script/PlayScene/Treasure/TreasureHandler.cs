/*
 * Registers treasure objects with their location data and availability, and turns a click on one
 * into a random reward. RewardData describes one reward; TreasureObjectData is a value-compared
 * key of spot, sector and treasure ID; TreasureObjectStateData carries the availability flag.
 * Click checks the object's scene, its registration, the belt state and the player's vitality
 * before drawing from Level1TreasureDatas with RandomPick and paying out through GiveReward.
 * DailyProcess first marks Game-spot treasures available, then calls Spot_Town's
 * StockFreezeTreasureObject once for each Game sector that holds treasures.
 */
using Cysharp.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public partial struct RewardData
    {
        public RewardType Type;
        public int SubType;
        public int Amount;

        /// <summary>
        /// SubType and Amount default to -1, which is how the table below builds its templates.
        /// GiveReward casts SubType to the enum that matches Type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RewardData(RewardType type, int subType = -1, int amount = -1)
        {
            Type = type;
            SubType = subType;
            Amount = amount;
        }
    }

    public struct TreasureObjectData : IEquatable<TreasureObjectData>
    {
        public SpotID SpotID;
        public int SectorID;
        public int TreasureObjectID;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreasureObjectData(SpotID spotID, int sectorID, int treasureObjectID)
        {
            SpotID = spotID;
            SectorID = sectorID;
            TreasureObjectID = treasureObjectID;
        }

        /// <summary>
        /// Value equality over all three fields. GetHashCode combines the same fields so equal keys
        /// hash alike, and == and != route here; AddTreasureObject's duplicate check and
        /// GetTreasureObject's lookup both compare with them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(TreasureObjectData other)
        {
            return SpotID == other.SpotID && SectorID == other.SectorID && TreasureObjectID == other.TreasureObjectID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            return obj is TreasureObjectData other && Equals(other);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return HashCode.Combine(SpotID, SectorID, TreasureObjectID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator ==(TreasureObjectData lhs, TreasureObjectData rhs)
        {
            return lhs.Equals(rhs);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator !=(TreasureObjectData lhs, TreasureObjectData rhs)
        {
            return lhs.Equals(rhs) == false;
        }
    }

    public struct TreasureObjectStateData
    {
        /// <summary>
        /// Only availability is tracked. A state created by AddTreasureObject starts with Available
        /// false until SetAvailable or RestoreAvailable sets it.
        /// </summary>
        public bool Available;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TreasureObjectStateData(bool available = false)
        {
            Available = available;
        }
    }

    public static class TreasureObjectHandler
    {
        public static Dictionary<ITreasureObject, TreasureObjectData> _treasureObjectDatas = new();
        public static Dictionary<ITreasureObject, TreasureObjectStateData> _treasureObjectStateDatas = new();

        /// <summary>
        /// Reward table that Click draws from through RandomPick. Each entry wraps a reward
        /// template together with two integers and a float, and RandomData interprets them.
        /// </summary>
        public static readonly List<RandomData<RewardData>> Level1TreasureDatas = new()
        {
            new RandomData<RewardData>((new RewardData(RewardType.Gold), 40, 100), 1f),
            new RandomData<RewardData>((new RewardData(RewardType.Gold), 100, 520), 0.46f),
            new RandomData<RewardData>((new RewardData(RewardType.Affection, (int)AffectionType.CortanaAffection), -1, 50), 0.02f),
            new RandomData<RewardData>((new RewardData(RewardType.Affection, (int)AffectionType.CortanaAffection), -1, 200), 0.09f),
            new RandomData<RewardData>((new RewardData(RewardType.Affection, (int)AffectionType.CortanaAffection), -1, 500), 0.02f),
            new RandomData<RewardData>((new RewardData(RewardType.Affection, (int)AffectionType.CortanaAffection), -1, 1000), 0.03f),
            new RandomData<RewardData>((new RewardData(RewardType.Equipment, (int)EquipmentID.IronSword), -1, 1), 0.2f),
            new RandomData<RewardData>((new RewardData(RewardType.Equipment, (int)EquipmentID.MonsterKingsSword), -1, 1), 0.02f),
            new RandomData<RewardData>((new RewardData(RewardType.Strategy, (int)StrategyID.S0), -1, 1), 0.02f),
            new RandomData<RewardData>((new RewardData(RewardType.Materials, (int)MaterialID.MagicCrystal), -1, 50), 0.01f),
            new RandomData<RewardData>((new RewardData(RewardType.Materials, (int)MaterialID.MagicCrystal), -1, 200), 0.01f),
        };

        /// <summary>
        /// Click refuses when Player.Vitality is below this value: 9 fails and 10 passes.
        /// </summary>
        public const int NeedVitality = 10;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Init()
        {
            // Clears the maps in place instead of replacing them, so any reference already held to
            // either map sees them emptied.
            _treasureObjectDatas.Clear();
            _treasureObjectStateDatas.Clear();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool AddTreasureObject(ITreasureObject treasureObject, TreasureObjectData data)
        {
            // A UniqueID of -1 skips the duplicate scan. Any other ID is rejected when an existing
            // entry's data equals the new data field by field.
            if (treasureObject.UniqueID != -1)
            {
                foreach (KeyValuePair<ITreasureObject, TreasureObjectData> keyValuePair in _treasureObjectDatas)
                {
                    if (keyValuePair.Value == data)
                    {
                        return false;
                    }
                }
            }

            if (_treasureObjectDatas.TryAdd(treasureObject, data) == false)
            {
                return false;
            }
            // The state entry is added only after TryAdd succeeds, so both maps keep the same
            // keys.
            _treasureObjectStateDatas.Add(treasureObject, new TreasureObjectStateData());

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsAvailable(ITreasureObject treasureObject)
        {
            // Indexer access: an unregistered object throws KeyNotFoundException instead of
            // reporting false.
            return _treasureObjectStateDatas[treasureObject].Available;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<ITreasureObject> OnStockTreasureObjects(SpotID spotID)
        {
            // Returns a new list each call, containing only alive objects; registered objects
            // whose IsAlive is false are left out.
            return _treasureObjectDatas.Keys.Where(treasureObject => treasureObject.IsAlive && _treasureObjectDatas[treasureObject].SpotID == spotID).ToList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<ITreasureObject> OnStockTreasureObjects(SpotID spotID, int sectorID)
        {
            return _treasureObjectDatas.Keys.Where(treasureObject => treasureObject.IsAlive && _treasureObjectDatas[treasureObject].SpotID == spotID && _treasureObjectDatas[treasureObject].SectorID == sectorID).ToList();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ITreasureObject GetTreasureObject(TreasureObjectData toFindObjectData)
        {
            // Returns the first object whose data equals the key, or null when none matches or
            // that object is no longer alive.
            if (_treasureObjectDatas.Values.Any(data => data == toFindObjectData) == false)
            {
                return null;
            }

            KeyValuePair<ITreasureObject, TreasureObjectData> result = _treasureObjectDatas.FirstOrDefault(keyValuePair => keyValuePair.Value == toFindObjectData);
            if (result.Key == null)
            {
                return null;
            }

            if (result.Key.IsAlive == false)
            {
                return null;
            }

            return result.Key;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SetReserve(ITreasureObject treasureObject, bool isReserve)
        {
            if (_treasureObjectStateDatas.TryGetValue(treasureObject, out TreasureObjectStateData data) == false)
            {
                return false;
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SetAvailable(ITreasureObject treasureObject, bool available)
        {
            if (_treasureObjectStateDatas.TryGetValue(treasureObject, out TreasureObjectStateData data) == false)
            {
                return false;
            }

            // TryGetValue returns a copy of the struct, so the modified copy must be written back
            // for the change to stick.
            data.Available = available;
            _treasureObjectStateDatas[treasureObject] = data;

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async UniTask<bool> Click(ITreasureObject treasureObject)
        {
            // Checks run in order, and the first failure returns false. A missing PlayScene or a
            // missing registration fails without a message; the belt and vitality checks show a
            // popup first.
            if (treasureObject.PlayScene == null)
            {
                return false;
            }

            if (_treasureObjectDatas.TryGetValue(treasureObject, out TreasureObjectData data) == false)
            {
                return false;
            }
            if (_treasureObjectStateDatas.TryGetValue(treasureObject, out TreasureObjectStateData stateData) == false)
            {
                return false;
            }

            // When the belt is not activated, the info popup is awaited before GoBottomBelt runs,
            // and the click still fails.
            if (PlayManager.Instance.DarkSquareBelt.IsActivatedBelt == false)
            {
                await new PopupData().Info(LocalizeKey.AlertLocal, LocalizeKey.TreasureFail1_Local);
                await PlayManager.Instance.DarkSquareBelt.GoBottomBelt();

                return false;
            }

            int vitalityStateValue = global::Player.Vitality;
            if (vitalityStateValue < NeedVitality)
            {
                await new PopupData().Info(LocalizeKey.AlertLocal, LocalizeKey.TreasureFail2_Local);

                return false;
            }

            // Reached only after every check passes; each successful click draws one entry.
            RewardData rewardData = Level1TreasureDatas.RandomPick();
            GiveReward(rewardData);

            return true;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DailyProcess()
        {
            // Availability is restored before stocking, so StockFreezeTreasureObject runs after
            // the Game-spot flags are already true.
            RestoreAvailable();
            StockFreezeTreasureObjects();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GiveReward(RewardData data)
        {
            // Equipment and Strategy grant a quantity of 1 whatever Amount holds, while Gold,
            // Affection and Materials pass Amount through. A Type with no case grants nothing.
            switch (data.Type)
            {
                case RewardType.Gold:
                    GoldReward goldReward = new GoldReward { Value = data.Amount };
                    goldReward.Give();
                    break;
                case RewardType.Affection:
                    AffectionReward affectionReward = new AffectionReward((AffectionType)data.SubType, data.Amount);
                    affectionReward.Give();
                    break;
                case RewardType.Equipment:
                    EquipmentReward equipmentReward = new EquipmentReward((EquipmentID)data.SubType, 1);
                    equipmentReward.Give();
                    break;
                case RewardType.Strategy:
                    StrategyReward strategyReward = new StrategyReward((StrategyID)data.SubType, 1);
                    strategyReward.Give();
                    break;
                case RewardType.Materials:
                    MaterialReward materialReward = new MaterialReward((MaterialID)data.SubType, data.Amount);
                    materialReward.Give();
                    break;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RestoreAvailable()
        {
            foreach (KeyValuePair<ITreasureObject, TreasureObjectData> keyValuePair in _treasureObjectDatas)
            {
                // Only treasures placed in the Game spot are restored. Objects with no state entry
                // are skipped rather than added.
                if (keyValuePair.Value.SpotID != SpotID.Game)
                {
                    continue;
                }

                if (_treasureObjectStateDatas.TryGetValue(keyValuePair.Key, out TreasureObjectStateData dataValue) == false)
                {
                    continue;
                }

                dataValue.Available = true;
                _treasureObjectStateDatas[keyValuePair.Key] = dataValue;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void StockFreezeTreasureObjects()
        {
            // Grouping by the anonymous pair of SpotID and SectorID, which compares by value,
            // yields each sector once. For example, three treasures in sector 2 and one in sector
            // 5 give two calls, one for 2 and one for 5.
            foreach (var sector in _treasureObjectDatas.Where(keyValuePair => keyValuePair.Value.SpotID == SpotID.Game).GroupBy(keyValuePair => new { keyValuePair.Value.SpotID, keyValuePair.Value.SectorID }).Select(g => g.Key))
            {
                Spot_Town.Instance.StockFreezeTreasureObject(sector.SpotID, sector.SectorID);
            }
        }
    }
}
