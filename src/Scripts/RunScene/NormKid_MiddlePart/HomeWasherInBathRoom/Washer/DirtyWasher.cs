/*
 * Shows the dirty washer as something the player can act on. Hovering highlights it with a sprite
 * for the current time and shows an interact bubble. A click enters the DirtyWasher mini game and
 * saves when that call returns true. Washer switches between this object and NormalWasher, and
 * Washer.NeedClean reads whether this object is active. Washer.Init must call Init here to set
 * _washer.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.BathRoom
{
    public class DirtyWasher : MonoBehaviour, IShowable, IInitializable<Washer>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites;

        [Space(15f)]
        [SerializeField] public InteractBubble _bubble;

        public Washer _washer;
        public bool _interactable;

        #region Properties

        public Sprite NormalSprite => _normalSprites[MainGameManager.Instance.CurrentTime];
        public Sprite HighlightSprite => _highlightSprites[MainGameManager.Instance.CurrentTime];

        public bool Interactable
        {
            get => _interactable;
            set
            {
                _interactable = value;
                _spriteRenderer.sprite = NormalSprite;
            }
        }
        #endregion

        public void Init(Washer washer)
        {
            _washer = washer;
        }

        public void Show()
        {
            gameObject.SetActive(true);

            _spriteRenderer.sprite = NormalSprite;
        }

        public void Hide()
        {
            gameObject.SetActive(false);

            // The bubble is hidden together with the object, so a hover bubble does not stay on
            // screen after the washer disappears.
            _bubble.Hide();
        }

        #region PointerEnter

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Same hover guard as the door halves: nothing happens while the left button is held
            // or while the washer is not interactable.
            if (Input.GetMouseButton(0) || !_interactable) return;

            eventData.pointerEnter = gameObject;

            _spriteRenderer.sprite = HighlightSprite;

            _bubble.Show();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (Input.GetMouseButton(0) || !_interactable) return;

            eventData.pointerEnter = null;

            _spriteRenderer.sprite = NormalSprite;

            // Exit undoes both hover effects, the highlight sprite and the bubble.
            _bubble.Hide();
        }

        /// <summary>
        /// This is async void because the pointer interface returns void. The save waits for the
        /// mini-game call to finish.
        /// </summary>
        public async void OnPointerClick(PointerEventData eventData)
        {
            var result = await MainGameManager.MiniGameManager.EnterMiniGame(MiniGameID.DirtyWasher);
            if (result)
            {
                // A save happens only when EnterMiniGame returns true.
                MainGameManager.SaveManager.Save();
            }
        }
        #endregion
    }
}
