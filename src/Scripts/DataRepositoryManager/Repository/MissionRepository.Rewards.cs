/*
 * Rewards of each mission live in one static table that every MissionDTO copy shares; the Rewards
 * property reads and writes the entry under this DTO's id.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Obmelia.PlayScene;

namespace Obmelia
{
    public partial class MissionDTO
    {
        // the rewards each mission shows (master data, set by the missions)
        public static readonly Dictionary<MissionID, RewardSlotData[]> RewardTable = new();

        [JsonIgnore]
        public RewardSlotData[] Rewards
        {
            get => GetRewards(id);
            set => RewardTable[id] = value;
        }

        /// <summary>
        /// An unknown mission gets an empty array rather than null.
        /// </summary>
        public RewardSlotData[] GetRewards(MissionID missionID) => RewardTable.TryGetValue(missionID, out var rewards) ? rewards : Array.Empty<RewardSlotData>();
    }
}
