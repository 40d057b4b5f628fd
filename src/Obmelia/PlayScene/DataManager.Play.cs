/*
 * Instance-level views of the running play on DataManager: time-of-day checks, localized skill
 * texts, refresh registration lists, beach mission entries and item counts. Most of them read live
 * state on every access instead of keeping a copy. CurrentTime and TimeState.Time ask
 * GameData.Instance each call, and UseItemCount asks the repository each call. BeachMissionData
 * makes a blank MissionDTO the first time an id is looked up, so its callers never meet a missing
 * key.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // Views of the running play (time, skills, beach objects, items).
    public partial class DataManager
    {
        public readonly PlayerData PlayerDataModule = new();
        public readonly SkillTable Skill = new();
        public readonly PlayState Play = new();
        public readonly ObjectData Obj = new();
        public readonly ItemUse Item = new();

        public class PlayerData
        {
            public TimeID CurrentTime => GameData.Instance.TimeID;
        }

        public class SkillText
        {
            public string Name;
            public string Description;
            public int NeedGold;
        }

        public class SkillTable
        {
            /// <summary>
            /// Builds a new SkillText on every call, with localize keys made from the SkillID name,
            /// such as SKILL_&lt;name&gt;_NAME. NeedGold falls back to 0 when the loader has no
            /// data or no row for that skill.
            /// </summary>
            public SkillText Get(int id) => new()
            {
                Name = LocalizeManager.LocalizeText($"SKILL_{(SkillID)id}_NAME"),
                Description = LocalizeManager.LocalizeText($"SKILL_{(SkillID)id}_DESCRIPTION"),
                NeedGold = SkillDataLoader.Data != null && SkillDataLoader.Data.ID2Data.TryGetValue((SkillID)id, out var data) ? data.NeedPrice : 0,
            };
        }

        public partial class PlayState
        {
            public readonly TimeState Time = new();
            public readonly AccessState GameData = new();
            public readonly ProjectorState Projector = new();
        }

        public class TimeState
        {
            public readonly List<ITimelyRefresh> _timelyRefreshes = new();
            public readonly List<IDailyRefresh> _dailyRefreshes = new();

            // open hours of the beach characters, by character index
            public readonly List<(TimeID startTime, TimeID endTime)> AccessibilityIntervalList = new()
            {
                (TimeID.Morning, TimeID.Evening), (TimeID.Noon, TimeID.Evening), (TimeID.Morning, TimeID.Afternoon), (TimeID.Afternoon, TimeID.Night),
            };

            public TimeID Time => global::Obmelia.PlayScene.GameData.Instance.TimeID;

            /// <summary>
            /// Both ends are inclusive and follow the TimeID enum order, so (Noon, Evening) accepts
            /// both Noon and Evening. When startTime comes after endTime the two tests can never
            /// both hold, and the result is always false.
            /// </summary>
            public bool IsIncluded(TimeID startTime, TimeID endTime) => Time >= startTime && Time <= endTime;

            /// <summary>
            /// Add does not check for duplicates, and List.Remove drops only the first match, so a
            /// target added twice stays registered once after one Remove.
            /// </summary>
            public void AddTimelyRefresh(ITimelyRefresh target) => _timelyRefreshes.Add(target);
            public void RemoveTimelyRefresh(ITimelyRefresh target) => _timelyRefreshes.Remove(target);
            public void AddDailyRefresh(IDailyRefresh target) => _dailyRefreshes.Add(target);
            public void RemoveDailyRefresh(IDailyRefresh target) => _dailyRefreshes.Remove(target);
        }

        public class AccessState
        {
            // the beach's access level (BeachMainSector shows the bikini girls up to it); nothing in the first commit
            // raises it, so a refresh keeps it (README)
            public int AccessLevel;

            public void RefreshAccessLevel() { }
        }

        public class ProjectorState
        {
            public int ProjectorID;
        }

        public partial class ObjectData
        {
            public readonly BeachMissionData BeachMission = new();
        }

        // beach missions are keyed by the beach object's DataID
        public class BeachMissionData
        {
            public readonly Dictionary<DataID, MissionDTO> _missions = new();

            /// <summary>
            /// On a miss, a default MissionDTO is created and stored. Because of this, IsReady and
            /// IsComplete on an unknown id also add an entry.
            /// </summary>
            public MissionDTO Get(DataID id) => _missions.TryGetValue(id, out var dto) ? dto : _missions[id] = new MissionDTO();
            /// <summary>
            /// True only in the Activated or Running state; any other state, including the one a
            /// fresh DTO has, counts as not ready.
            /// </summary>
            public bool IsReady(DataID id) => Get(id).State is MissionState.Activated or MissionState.Running;
            public bool IsComplete(DataID id) => Get(id)._isCleared;
        }

        public class ItemUse
        {
            /// <summary>
            /// When the repository returns no data for the item, the null-conditional operator and
            /// ?? turn the result into 0.
            /// </summary>
            public int UseItemCount(ItemID id) => Repo.GetItemData(id)?.IHave ?? 0;
        }
    }
}
