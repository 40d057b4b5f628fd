using System;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.CommonUI;
using PelleTec.Util;
using UnityEngine;

namespace Obmelia.PlayScene.Mission
{
    // Missions that count their steps (DTO.MissionProcess) and complete when the count reaches their goal
    public abstract partial class MissionBase
    {
        MissionDTO _dto;

        public MissionID ID => _id;

        // the mission's data for this session; the step count is kept in the saved mission data
        public MissionDTO DTO => _dto != null && _dto.id == _id ? _dto : _dto = new MissionDTO(_id);

        /// <summary>
        /// With int.MaxValue, a mission without its own goal only stops waiting in
        /// StartDetectComplete when it stops running.
        /// </summary>
        public virtual int ProcessGoal => int.MaxValue;

        public MissionUI MissionUI => UIManager.Find<MissionUI>();

        // Waits until the player picks this mission in the mission panel; it becomes the current mission
        public async UniTask WaitMissionStartClick()
        {
            MissionUI ui = null; // looked up once found (a lookup each frame walks the whole UI)
            await UniTask.WaitUntil(() => (ui ??= MissionUI) != null && ui._selectedMissionTabItem != null && ui._selectedMissionTabItem._data.MissionID == _id);
            MissionUtil.Current = this;
        }

        // Once the step count reaches the goal the mission completes (rewards), then onComplete runs
        public async void StartDetectComplete(MissionID missionID, Func<UniTask> onComplete)
        {
            var manager = MissionManager.Instance;
            // The wait also ends when the mission stops running, so it never outlives the mission.
            await UniTask.WaitUntil(() => DTO.MissionProcess >= ProcessGoal || !MissionManager.IsRunning(missionID));
            // When CompleteMission returns false, Current and the UI are left untouched.
            if (!MissionManager.IsRunning(missionID) || !await manager.CompleteMission(missionID)) return;
            // Cleared only if this mission is still the current one; a pick made in the meantime
            // stays.
            if (MissionUtil.Current == this) MissionUtil.Current = null;
            await UI.EventUtil.EndState(EventState.MissionComplete);
            if (onComplete != null) await onComplete();
        }

        // The town map opens on the mission's spots
        public void OpenMissionSpotMap() => PelleTec.UI.Screen.ScreenController.OpenScreen(ScreenID.MissionMap, true);
    }
}
