/*
 * Shows a bed that takes its time of day from the PlayerBed passed to Init, highlighting on hover
 * and starting the HomeFillThePantyPan mini game on click outside the daytime range. Init must run
 * before any sprite lookup or setter call, because they all read _playerBed.CurrentTime. While the
 * game runs, Interactable is false, which also blocks hover feedback and further clicks.
 */
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Home.Kitchen;
using Obmelia.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.PlayerRoom
{
    public partial class MessyPlayerBed : MonoBehaviour, IShowable, IInitializable<PlayerBed>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites;
        
        [Space]
        [SerializeField] public InteractBubble _bubble;

        /// <summary>
        /// Set only by Init; NormalSprite, HighlightSprite and the Interactable setter dereference
        /// it.
        /// </summary>
        public PlayerBed _playerBed;
        
        public bool _interactable;

        // The bed is messy until today's bed-making game is cleared
        public bool IsMess => MiniGameUtility.IsTodayStart(MiniGameID.HomeFillThePantyPan);

        public Sprite NormalSprite => _normalSprites[_playerBed.CurrentTime];
        public Sprite HighlightSprite => _highlightSprites[_playerBed.CurrentTime];

        #region Interactable

        public bool Interactable
        {
            get => _interactable;
            set
            {
                // Only a real change hides the bubble and swaps the sprite for the current time.
                if (_interactable != value)
                {
                    _interactable = value;
                    
                    _bubble.Hide();
                    
                    _spriteRenderer.sprite = _interactable ? _highlightSprites[_playerBed.CurrentTime] : _normalSprites[_playerBed.CurrentTime];
                }
            }
        }

        #endregion
        
        #region Initialize

        public void Init(PlayerBed playerBed)
        {
            _playerBed = playerBed;
        }

        #endregion

        #region Show & Hide

        public void Show() => gameObject.SetActive(true);

        public void Hide() => gameObject.SetActive(false);

        #endregion

        #region Interact

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Hover is gated on Interactable, so the bed does not highlight while the mini game is
            // running.
            if (Interactable == false) return;

            _spriteRenderer.sprite = HighlightSprite;

            _bubble.Show();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (Interactable == false) return;

            _spriteRenderer.sprite = NormalSprite;

            _bubble.Hide();
        }

        public async void OnPointerClick(PointerEventData eventData)
        {
            if (Interactable == false) return;
            
            // in the daytime the bed is left as it is
            if (_playerBed.CurrentTime is > TimeID.Morning and < TimeID.Night)
            {
                // The range uses TimeID's underlying order and excludes both ends, so Morning and
                // Night themselves go on to the game; here the bubble shows a fixed text and
                // interaction stays enabled.
                _bubble.Show("지금은 바빠");
                return;
            }
            
            _bubble.Hide();
            
            // Turned off before the await so clicks during the fade and the game return early.
            Interactable = false;

            // The fade manager receives a callback that starts the game; awaiting it means
            // interaction is restored only after the whole sequence finishes.
            await GlobalFadeManager.Instance.StartSequence(() => MiniGameUtility.StartGame(MiniGameID.HomeFillThePantyPan, _playerBed));
                    
            Interactable = true;
        }
        

        #endregion
        
    }
}
