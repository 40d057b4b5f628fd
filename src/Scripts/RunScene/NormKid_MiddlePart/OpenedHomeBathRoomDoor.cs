/*
 * Draws the opened bathroom door and swaps its sprite when the pointer hovers over it. Sprites are
 * looked up by the current TimeID on every read, so every TimeID in use needs an entry in both
 * dictionaries. A click asks the owning Door to close, which hides this object and shows the
 * closed door. Door.Init must call Init here before the first click, because the click path goes
 * through _door.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.BathRoom
{
    [AddComponentMenu("HomeOpenedBathRoomDoor")]
    public class OpenedDoor : MonoBehaviour, IShowable, IInitializable<Door>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites;

        public Door _door;
        public bool _interactable;

        #region Properties

        /// <summary>
        /// Read fresh on each access, so the sprite follows the time that is current when Show, a
        /// hover or the setter runs.
        /// </summary>
        public Sprite NormalSprite => _normalSprites[MainGameManager.Instance.CurrentTime];
        public Sprite HighlightSprite => _highlightSprites[MainGameManager.Instance.CurrentTime];

        public bool Interactable
        {
            get => _interactable;
            set
            {
                _interactable = value;
                // Setting the value always restores the normal sprite, so a highlight showing at
                // that moment is cleared.
                _spriteRenderer.sprite = NormalSprite;
            }
        }
        #endregion

        public void Init(Door door)
        {
            _door = door;
        }

        public void Show()
        {
            gameObject.SetActive(true);

            _spriteRenderer.sprite = NormalSprite;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        #region Event

        public void OnPointerEnter(PointerEventData eventData)
        {
            // A hover is ignored while the left mouse button is held or while the door is not
            // interactable, so a drag across the door leaves the sprite unchanged.
            if(Input.GetMouseButton(0) || !_interactable) return;

            // Records this object as the entered one; the exit handler clears it under the same
            // guard.
            eventData.pointerEnter = gameObject;

            _spriteRenderer.sprite = HighlightSprite;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if(Input.GetMouseButton(0) || !_interactable) return;

            eventData.pointerEnter = null;

            _spriteRenderer.sprite = NormalSprite;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Drops any highlight first, then asks the door to close, which hides this object and
            // shows the closed door.
            _spriteRenderer.sprite = NormalSprite;

            _door.CloseTheDoor();
        }

        #endregion
    }
}
