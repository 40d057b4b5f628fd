using Cysharp.Threading.Tasks;
using Obmelia.GUI.Panel.Simple;
using Obmelia.PlayScene.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Mission.HotelDailyMission
{
    // The hotel staff member the help missions talk with: a click plays the daily help the lobby started (its talks are the
    // staff's), asks again a help question the player said no to, or starts the talk a mission waits for
    public class HotelHelpStaff : MonoBehaviour, IPointerClickHandler
    {
        public const EventID TalkEvent = EventID.HotelHelpMission;

        public void OnPointerClick(PointerEventData eventData)
        {
            var question = UIManager.GetPanel<SimpleU_Panel>(GUI.Panel.SimpleU_Panel);
            if (MissionManager.GetState(MissionID.Hotel_Daily_Help) == MissionState.Activated) MissionManager.Instance.PlayMission(MissionID.Hotel_Daily_Help).Forget();
            else if (question != null && question.IsWaiting) question.Reopen();
            else if (EventUtil.IsWaited(TalkEvent)) EventUtil.StartEvent(TalkEvent);
            else if (CommonUIManager.Instance != null) CommonUIManager.Instance.ShowNotice(LocalizeManager.LocalizeText("HotelStaff.Busy"));
        }
    }
}
