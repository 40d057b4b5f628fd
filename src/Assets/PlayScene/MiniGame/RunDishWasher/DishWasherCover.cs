/*
 * Acts as the clickable dishwasher cover. Hovering swaps in the highlight sprite, leaving swaps it
 * back, and a press plays the tap sound and raises OnClick. SetInteractable only toggles the
 * _interactPoint object, and the pointer handlers themselves do not check it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.RunDishWasher
{
    public class DishWasherCover : MonoBehaviour,
        IPointerDownHandler,
        IPointerEnterHandler,
        IPointerExitHandler
    {
        [SerializeField] public Image _image;
        [SerializeField] public Sprite _normalImage;
        [SerializeField] public Sprite _highlightImage;

        /// <summary>
        /// Object shown while the cover can be used, switched on and off by SetInteractable.
        /// </summary>
        [SerializeField] public GameObject _interactPoint;

        public UnityEvent _onClick;

        public UnityEvent OnClick => _onClick;

        /// <summary>
        /// Looks up the RectTransform on each access; RunDishWasher tweens this transform's
        /// anchored position to open and close the cover.
        /// </summary>
        public RectTransform RectTransform => transform.GetComponent<RectTransform>();

        /************************************************************/
        // Init
        /************************************************************/

        public void SetInteractable(bool interactable)
        {
            _interactPoint.SetActive(interactable);
        }

        /************************************************************/
        // Event
        /************************************************************/

        public void OnPointerDown(PointerEventData eventData)
        {
            // With no UnityEvent assigned, a press plays no sound and invokes nothing.
            if (_onClick != null)
            {
                Sound.Play(Define.TapSound);
                _onClick.Invoke();
            }
        }

        /************************************************************/
        // Clickable Interface
        /************************************************************/

        public void OnPointerEnter(PointerEventData eventData)
        {
            _image.SetSprite(_highlightImage);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _image.SetSprite(_normalImage);
        }
    }
}
