using Obmelia.PlayScene.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Mission.HotelDailyMission
{
    // The hotel staff member the help missions talk with: a click starts the talk a mission waits for
    public class HotelHelpStaff : MonoBehaviour, IPointerClickHandler
    {
        public const EventID TalkEvent = EventID.HotelHelpMission;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (EventUtil.IsWaited(TalkEvent)) EventUtil.StartEvent(TalkEvent);
            else if (CommonUIManager.Instance != null) CommonUIManager.Instance.ShowNotice(LocalizeManager.LocalizeText("HotelStaff.Busy"));
        }
    }
}
