/*
 * Keeps the lighthouse cleaning progress (the cleared swarm IDs, completion and the last clean
 * count) together with scene-side objects that are never saved. Clone gives the ID list a new copy
 * but passes the transform cache and the ClearLeftObjects callback by reference, so every copy
 * handed out reaches the same scene objects.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using System.Runtime.CompilerServices;

namespace Obmelia
{
    public partial class LighthouseCleaningDTO : IDTO
    {
        public List<int> CleanedSwarmIDs = new();
        public bool CleanCompleted = false;
        public int LastCleanCount = 0;

        // scene-side state, not saved
        [JsonIgnore] public Dictionary<int, Transform> CleanPointTranCache = new();
        /// <summary>
        /// Starts as an empty delegate, so invoking it with no subscribers does nothing. Every load
        /// builds a new record, which resets this delegate and the cache.
        /// </summary>
        [JsonIgnore] public Action ClearLeftObjects = delegate { };

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO Clone()
        {
            var dto = new LighthouseCleaningDTO();

            dto.CleanedSwarmIDs = new(CleanedSwarmIDs);
            dto.CleanCompleted = CleanCompleted;
            dto.LastCleanCount = LastCleanCount;
            dto.CleanPointTranCache = CleanPointTranCache;
            dto.ClearLeftObjects = ClearLeftObjects;

            return dto;
        }
    }
    public class LighthouseCleaningRepository : RepositoryBase<LighthouseCleaningDTO>
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void ShowAllData()
        {
            var data = GetData();

            SELREVANDebug.Log("===== 등대 청소 클리어 Data = Start =====");

            SELREVANDebug.Log($"Cleaned Swarm IDs :\n");
            foreach (var id in data.CleanedSwarmIDs)
            {
                SELREVANDebug.Log($"{id} ");
            }

            SELREVANDebug.Log("===== 등대 청소 클리어 Data = Start =====");
        }
    }
}
