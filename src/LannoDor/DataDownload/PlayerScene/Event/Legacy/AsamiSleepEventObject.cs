/*
 * Forwards clicks on this object to AsamiSleepEvent_1.IncreaseTouchCount and ignores its result.
 * _sleepEvent is set only through Init, which the sleep event's own Init calls for each entry in
 * its _eventObjects. Pointer enter and exit do nothing.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene.Event;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Event
{
    public class AsamiSleepEvent_1_Object : MonoBehaviour, IInitializable<AsamiSleepEvent_1>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        public AsamiSleepEvent_1 _sleepEvent;

        public void Init(AsamiSleepEvent_1 sleepEvent)
        {
            _sleepEvent = sleepEvent;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
        }

        public void OnPointerExit(PointerEventData eventData)
        {
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            _sleepEvent.IncreaseTouchCount();
        }
    }
}
