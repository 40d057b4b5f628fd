/*
 * Makes the opened refrigerator sprite react to the pointer: hovering shows the highlight sprite,
 * leaving restores the normal one, and a click waits for the interaction bubble before selecting
 * the Alcohol mini-game and invoking the owning HotelRefrigerator's click callback. The
 * Interactable flag gates every handler, and Init must set the refrigerator before a click reaches
 * it.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Hotel.Kitchen
{
    public class OpenedHotelRefrigerator : MonoBehaviour, IShowable, IInitializable<HotelRefrigerator>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public Sprite _normalSprite;
        [SerializeField] public Sprite _highlightSprite;
        [Space]
        [SerializeField] public InteractBubble _bubble;

        public HotelRefrigerator _hotelRefrigerator;

        public bool _interactable;

        public bool Interactable
        {
            get => _interactable;
            set
            {
                if (value)
                {
                    // Enabling has no effect on an inactive object, so the flag stays false.
                    if (gameObject.activeSelf == false) return;

                    _interactable = true;
                }
                else
                {
                    // Called while the flag is still true so the normal sprite is restored;
                    // swapping these steps would leave the highlight showing.
                    OnPointerExit(null);

                    _interactable = false;
                }
            }
        }

        public void Init(HotelRefrigerator hotelRefrigerator)
        {
            _hotelRefrigerator = hotelRefrigerator;
        }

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

            _spriteRenderer.sprite = _highlightSprite;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (_interactable == false) return;

            _spriteRenderer.sprite = _normalSprite;
        }


        public async void OnPointerClick(PointerEventData eventData)
        {
            if (_interactable == false) return;

            if (await _bubble.Play() == false) return;

            // The ID is set before the callback, so it is already in place when the callback runs.
            ToolMiniGameRunner.ID = MiniGameID.Alcohol;
            _hotelRefrigerator._clickCallback?.Invoke();
        }
    }
}
