/*
 * Chooses which fish IDs to spawn. For each requested fish it draws a type from a weighted table.
 * For Garbage it picks uniformly among every FishID whose enum name contains "Garbage". For Etc it
 * draws from a weighted item table. For Fish it draws a rank, then picks uniformly among the
 * inspector-listed IDs of that rank that the check accessor reports as available. Each weight
 * table is a property that builds a new list on every read. With the weights shown, Fish and
 * Common carry all the weight.
 */
using System;
using System.Collections.Generic;

namespace Obmelia.PlayScene.Content.Fishing
{
    using System.Linq;
    using UnityEngine;
    
    public partial class FishingData : MonoBehaviour
    {
        [SerializeField]
        public List<FishID> _availablefishIDs;

        /// <summary>
        /// A fresh list is built on each access, so FishToInstantiate rebuilds this table on every
        /// loop iteration.
        /// </summary>
        public List<RandomData<FishType>> FishTypeRandomDatas => new List<RandomData<FishType>>()
        {
            new RandomData<FishType>(FishType.Fish, 100.0f),
            new RandomData<FishType>(FishType.Etc, 0.0f),
            new RandomData<FishType>(FishType.Garbage, 0.0f)
        };

        /// <summary>
        /// The weights sum to 100 (55 + 10 + 10 + 10 + 5 + 5 + 4.5 + 0.5), so each reads as a
        /// percentage.
        /// </summary>
        public List<RandomData<FishID>> EtcRandomDatas => new List<RandomData<FishID>>()
        {
            new RandomData<FishID>(FishID.Etc_Paper, 55.0f),
            new RandomData<FishID>(FishID.Etc_Shoe, 10.0f),
            new RandomData<FishID>(FishID.Etc_Can, 10.0f),
            new RandomData<FishID>(FishID.Etc_Carton, 10.0f),
            new RandomData<FishID>(FishID.Etc_Bottle, 5.0f),
            new RandomData<FishID>(FishID.Etc_Card, 5.0f),
            new RandomData<FishID>(FishID.Etc_Toothbrush, 4.5f),
            new RandomData<FishID>(FishID.Etc_Sock, 0.5f)
        };

        /// <summary>
        /// Of these tables only this one is virtual, so a derived class can return different rank
        /// weights.
        /// </summary>
        public virtual List<RandomData<FishRank>> RankRandomDatas => new List<RandomData<FishRank>>()
        {
            new RandomData<FishRank>(FishRank.Common, 100.0f),
            new RandomData<FishRank>(FishRank.Rare, 0.0f),
            new RandomData<FishRank>(FishRank.SuperRare, 0.0f),
            new RandomData<FishRank>(FishRank.Epic, 0.0f),
            new RandomData<FishRank>(FishRank.Legend, 0.0f),
            new RandomData<FishRank>(FishRank.God, 0.0f),
            new RandomData<FishRank>(FishRank.Fantastic, 0.0f)
        };

        public List<RandomData<bool>> BossRandomDatas => new List<RandomData<bool>>()
        {
            new RandomData<bool>(false, 100.0f),
            new RandomData<bool>(true, 0.0f)
        };

        public List<RandomData<bool>> IrochiRandomDatas => new List<RandomData<bool>>()
        {
            // 基底クラスでは100%イロチなし
            new RandomData<bool>(false, 100.0f),
            new RandomData<bool>(true, 0.0f)
        };

        /// <summary>
        /// Returns exactly count IDs in draw order, and an empty list when count is zero or
        /// negative.
        /// </summary>
        public List<FishID> FishToInstantiate(int count)
        {
            var fishIDs = new List<FishID>();
            
            for(int i = 0; i < count; i++)
            {
                var fishType = RandomHelper.Winner_Number(FishTypeRandomDatas);
                FishID fishID;

                if(fishType == FishType.Garbage)
                {
                    var garbageFishIDs = GarbageFishID();
                    // The int overload of Random.Range excludes its maximum, so the index falls in
                    // 0..Count-1. If no garbage IDs exist, index 0 is out of range and the lookup
                    // throws.
                    fishID = garbageFishIDs[UnityEngine.Random.Range(0, garbageFishIDs.Count)];
                }
                else if(fishType == FishType.Etc) fishID = RandomHelper.Winner_Number(EtcRandomDatas);
                else
                {
                    var fishRank = RandomHelper.Winner_Number(RankRandomDatas);
                    var rankFishIDs = FishIDByRank(fishRank);
                    // If no available fish has the drawn rank, the list is empty and this indexing
                    // throws.
                    fishID = rankFishIDs[UnityEngine.Random.Range(0, rankFishIDs.Count)];
                }

                fishIDs.Add(fishID);
            }

            return fishIDs;
        }

        public static List<FishID> GarbageFishID()
        {
            // Matching is a substring test on each enum member's name, so every member whose name
            // contains "Garbage" is included.
            return ((FishID[])Enum.GetValues(typeof(FishID)))
                .Where(id => true == id.ToString().Contains("Garbage"))
                .ToList();
        }
        
        public List<FishID> FishIDByRank(FishRank rank)
        {
            // Keeps the order of _availablefishIDs. It first keeps IDs whose handler data has the
            // requested rank, then drops those the check accessor reports as unavailable.
            var rankFishIDs = _availablefishIDs.Where(fishID => MonoBehaviourSingleton<FishingHandler>.I.GetFishData(fishID).Rank == rank)
                .Where(rankFishID => MonoBehaviourSingleton<AccessorFactory>.I.CheckAccessor.IsAvailableFishID(rankFishID))
                .ToList();
            return rankFishIDs;
        }
    }
}
