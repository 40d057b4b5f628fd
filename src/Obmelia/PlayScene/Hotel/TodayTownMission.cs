using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Hotel
{
    // Today's hotel/town request: the saved state of the mission.
    public static class TodayTownMission
    {
        /// <summary>
        /// The repository's object is returned as is; UnlockSector accepts null.
        /// </summary>
        public static MissionDTO GetCurMission(MissionID missionID) => DataRepositoryManager.Instance.GetMissionData(missionID);
    }

    // After a hotel task is done: tells the player which part of the hotel it opened.
    public static class HotelDidUI
    {
        public static async UniTask UnlockSector(MissionDTO mission)
        {
            // Only a Clear, Completed or Rewarded mission shows the popup. Otherwise this returns
            // at once and the caller's await ends immediately.
            if (mission == null || mission.State is not (MissionState.Clear or MissionState.Completed or MissionState.Rewarded)) return;
            // Without a PopupManager, the popup is skipped without notice.
            if (PopupManager.Instance != null)
                await PopupManager.Instance.ShowAlertPopup(LocalizeManager.LocalizeText("Hotel.SectorUnlocked"), mission._missionName);
        }
    }
}
