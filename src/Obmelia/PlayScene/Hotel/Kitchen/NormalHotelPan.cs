/*
 * Normal-state pan object. Show and Hide toggle its GameObject, and it keeps an interactable flag
 * guarded the same way as the dirty pan's. HotelPan shows it from the click callback and
 * deactivates it when an item is used.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Hotel.Kitchen
{
    public class NormalHotelPan : MonoBehaviour, IShowable, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public InteractBubble _bubble;

        public bool _interactable;

        public bool Interactable
        {
            get => _interactable;
            set
            {
                if (value)
                {
                    // Enabling is ignored while inactive, which also keeps HotelPan's combined
                    // flag false.
                    if (gameObject.activeSelf == false) return;

                    _interactable = true;
                }
                else
                {
                    _interactable = false;

                    OnPointerExit(null);
                }
            }
        }

        /// <summary>
        /// Matches the Init call HotelPan makes on both children; the pan is not stored.
        /// </summary>
        public void Init(HotelPan hotelPan) { }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (_interactable == false) return;

        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (_interactable == false) return;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
        }
    }
}
