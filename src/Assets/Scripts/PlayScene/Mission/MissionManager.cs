/*
 * Reads mission states from the saved mission data and writes state changes back, raising
 * UpdateMissionKeyAction only after an actual change. Favor levels are affection divided by
 * FavorPerLevel. NeedItemQueue holds open item requests without duplicates, added by Enqueue and
 * dropped by DeActivate.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Obmelia.PlayScene
{
    // Answers mission questions from the saved mission data (finished, running) and keeps the open item requests.
    public partial class MissionManager : Singleton<MissionManager>
    {
        public const int FavorPerLevel = 10;

        public static Action OnMissionCleared;

        // Raised when a mission changes state.
        public Action<(MissionID missionID, MissionState missionState)> UpdateMissionKeyAction;

        public readonly List<global::Obmelia.PlayScene.Mission.HeroineNeedItemMission.NeedItemData> NeedItemQueue = new();

        /// <summary>
        /// A mission with no saved data counts as None.
        /// </summary>
        public static MissionState GetState(MissionID missionID) =>
            DataRepositoryManager.Instance.GetMissionData(missionID)?.State ?? MissionState.None;

        public MissionDTO GetMissionDTO(MissionID missionID) => DataRepositoryManager.Instance.GetMissionData(missionID);

        public bool HasFinished(MissionID missionID) =>
            GetState(missionID) is MissionState.Clear or MissionState.Completed or MissionState.Rewarded;

        // True when one of the missions has started and is not finished yet.
        public static bool HasStartEffective(params MissionID[] missionIDs) =>
            missionIDs.Any(id => GetState(id) is MissionState.Activated or MissionState.Running or MissionState.Doing);

        public void SetMissionState(MissionID missionID, MissionState state)
        {
            var data = DataRepositoryManager.Instance.GetMissionData(missionID);
            // Missing data or an unchanged state is a no-op, so nothing is saved and no event is
            // raised.
            if (data == null || data.State == state) return;
            data.State = state;
            // Only Rewarded stamps the current day as CompleteDay, and only when a TimeManager
            // exists.
            if (state == MissionState.Rewarded && TimeManager.Instance != null) data.CompleteDay = TimeManager.Instance.CurrentDay;
            DataRepositoryManager.Instance.UpdateMissionData(data);
            UpdateMissionKeyAction?.Invoke((missionID, state));
        }

        /// <summary>
        /// Integer division: affection 25 gives level 2, and 9 gives 0. A character without data is
        /// level 0.
        /// </summary>
        public int GetFavorLevel(CharacterID characterID) =>
            (DataRepositoryManager.Instance.GetCharacterData(characterID)?.Affection ?? 0) / FavorPerLevel;

        public int GetSetFavorLevel(int favor) => favor / FavorPerLevel;

        public void Enqueue(global::Obmelia.PlayScene.Mission.HeroineNeedItemMission.NeedItemData data)
        {
            // An entry already in the queue is not added again.
            if (!NeedItemQueue.Contains(data)) NeedItemQueue.Add(data);
        }

        public void DeActivate(global::Obmelia.PlayScene.Mission.HeroineNeedItemMission.NeedItemData data)
        {
            // Removes the first match; an entry that is not queued is ignored.
            NeedItemQueue.Remove(data);
        }
    }
}
