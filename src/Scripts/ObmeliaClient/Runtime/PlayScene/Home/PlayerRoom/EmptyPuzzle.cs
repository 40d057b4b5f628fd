/*
 * Handles the player-room puzzle in its empty state. Hovering shows the bubble and swaps in a
 * highlight sprite for the time of day. Clicking asks a yes/no question and then runs the owning
 * Puzzle's mini-game. Init must be given the owning Puzzle before any click, because the click
 * reads and writes that Puzzle's Interactable flag and mini-game ID.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.PlayerRoom
{
    public class EmptyPuzzle : MonoBehaviour, IShowable, IInitializable<Puzzle>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField]
        public SpriteRenderer _spriteRenderer;

        [SerializeField]
        public SerializedDictionary<TimeID, Sprite> _normalSprites;

        [SerializeField]
        public SerializedDictionary<TimeID, Sprite> _highlightSprites;

        [Space, SerializeField]
        public InteractBubble _bubble;

        public Puzzle _puzzle;

        public bool _interactable;

        /// <summary>
        /// Sprites are looked up by the current TimeID, and a time with no entry yields the default
        /// value.
        /// </summary>
        public Sprite NormalSprite => _normalSprites.GetValueOrDefault(AppTime.CurrentTimeID);

        public Sprite HighlightSprite => _highlightSprites.GetValueOrDefault(AppTime.CurrentTimeID);

        public bool Interactable 
        {
            get => _interactable;
            set 
            {
                _interactable = value;

                // Turning interaction off also hides the bubble. Turning it on leaves the bubble
                // to the next pointer enter.
                if (_interactable == false)
                    _bubble.Hide();
            } 
        }

        public void Init(Puzzle puzzle)
        {
            _puzzle = puzzle;
        }

        public void Show() => gameObject.SetActive(true);

        public void Hide() => gameObject.SetActive(false);

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (_interactable == false)
                return;

            _bubble.Show();

            if (_spriteRenderer != null)
                _spriteRenderer.sprite = HighlightSprite;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            // Exit resets the bubble and sprite even when the puzzle is not interactable, which
            // clears a hover that began before interaction was switched off.
            _bubble.Hide();

            if (_spriteRenderer != null)
                _spriteRenderer.sprite = NormalSprite;
        }

        public async void OnPointerClick(PointerEventData eventData)
        {
            if (_interactable == false)
                return;

            if (await YesOrNoPopup.Ask("퍼즐을 맞춰볼까?") == false)
                return;

            // The owner is made non-interactable while the mini-game runs. Afterwards it is set
            // from NeedClean, which stays true until the mini-game data reports completion.
            _puzzle.Interactable = false;
            await MiniGameManager.Instance.StartMiniGame(_puzzle._miniGameID);

            _puzzle.Interactable = _puzzle.NeedClean;
        }
    }
}
