using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Event
{
    // The event spot in the world: its highlight shows while an event waits there; a click starts the event's action
    public class EventSpotMarker : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField] public GameObject _highlight;

        public void Update()
        {
            bool waiting = HighlightController.EventSpot != null;
            if (_highlight != null && _highlight.activeSelf != waiting) _highlight.SetActive(waiting);
        }

        public void OnPointerClick(PointerEventData eventData) => HighlightController.ClickEventSpot();
    }
}
