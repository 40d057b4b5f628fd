/*
 * Broken-bulb marker in the warehouse. Hovering swaps in the highlight sprite and animates the
 * bubble in or out. Clicking tries to enter the owning Bulb and, if that succeeds, starts its exit
 * without waiting for it. Setting Interactable to false hides the marker, and Show keeps it hidden
 * while the flag stays false.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Hotel.Warehouse
{
    public class BrokenBulb : MonoBehaviour, IShowable, IInitializable<Bulb>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public Sprite _normalSprite;
        [SerializeField] public Sprite _highlightSprite;

        [Space, SerializeField] public InteractBubble _bubble;

        public Bulb _bulb;

        public bool _interactable = true;

        public bool Interactable
        {
            // This reports false while the object is inactive, even when the flag is true.
            get => _interactable && gameObject.activeSelf;
            set
            {
                // Setting true does not reactivate the object; the next Show does.
                _interactable = value;

                if (!value)
                {
                    Hide();
                }
            }
        }

        public void Init(Bulb bulb)
        {
            _bulb = bulb;
        }

        public void Show()
        {
            _spriteRenderer.sprite = _normalSprite;

            _bubble.SetText("Broken");

            // Activation follows the flag, so a disabled marker stays hidden.
            gameObject.SetActive(_interactable);
        }

        public void Hide()
        {
            gameObject.SetActive(false);

            _bubble.SetText("");
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _spriteRenderer.sprite = _highlightSprite;

            _ = _bubble.EnterBird();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _spriteRenderer.sprite = _normalSprite;

            _ = _bubble.ExitBird();
        }

        public async void OnPointerClick(PointerEventData eventData)
        {
            // If the bulb refuses to enter, the click does nothing.
            if (!await _bulb.Enter()) return;

            _ = _bulb.Exit();
        }
    }
}
