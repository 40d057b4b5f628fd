using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene
{
    public partial class SpotObject
    {
        public GameObject _gameObject => gameObject;

        // The bubble's action: the same as clicking the object.
        public void TriggerBubbleEvent()
        {
            // Only objects that handle pointer clicks react. The event data is built on the
            // current EventSystem.
            if (this is IPointerClickHandler click) click.OnPointerClick(new PointerEventData(EventSystem.current));
        }
    }
}
