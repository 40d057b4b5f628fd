/*
 * Switches between a plain bookcase and a fish-bowl bookcase by mission progress. ApplyPlayData
 * shows the fish-bowl one from mission index 5 upward, and only then listens for the minute-count
 * completion event tied to Mission_5. Below index 5 the plain one is shown and nothing is
 * subscribed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.TakaneRoom
{
    public class TakaneRoomBookcase : SpotObject, IPlayDataApply
    {
        [SerializeField] public GameObject _normalBookcase;

        [SerializeField] public GameObject _fishBowlBookcase;

        public void ApplyPlayData()
        {
            if (PublicDataModel.instance.UserData.CurrentMission.Index >= 5)
            {
                _normalBookcase.SetActive(false);
                _fishBowlBookcase.SetActive(true);

                // Each call at index 5 or above adds this subscription again.
                this.AddObserver(OnCompletedGamewMinuteCountHandler, EventKey.OnCompletedGamewMinuteCount, MissionID.Mission_5);
            }
            else
            {
                _normalBookcase.SetActive(true);
                _fishBowlBookcase.SetActive(false);
            }
        }

        #region Handler

        void OnCompletedGamewMinuteCountHandler(MissionID missionID)
        {
            // Only missions later than Mission_5 switch to the fish bowl; a report for Mission_5
            // itself changes nothing.
            if (missionID > MissionID.Mission_5)
            {
                _normalBookcase.SetActive(false);
                _fishBowlBookcase.SetActive(true);
            }
        }

        #endregion
    }
}
