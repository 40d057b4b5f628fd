/*
 * Models a warehouse password plate as a normal plate visual, a clickable red plate and the
 * PasswordPlate spot object that connects them. PasswordPlate.Init uses the period: in the Evening
 * the collider is enabled and the normal plate is shown, and in any other period the red plate is
 * hidden. The red plate handles no pointer input until the maintenance mini-game solved event sets
 * its Interactable flag. A click awaits PasswordPlate.Interact(). On success it clears the
 * highlight, hides the sprite object of the spot's normal display and sets the spot interactable.
 * RedPasswordPlate.Init must run before pointer events, since hover and click both call through
 * _passwordPlate.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Period = Obmelia.TimeID;

namespace Obmelia.PlayScene.Hotel.Warehouse
{
    public class NormalPasswordPlate : MonoBehaviour, IShowable
    {
        #region IShowable

        public void Show() => gameObject.SetActive(true);
        public void Hide() => gameObject.SetActive(false);

        #endregion
    }

    /// <summary>
    /// Handles hover highlight, the solve bubble and clicks for the red plate, and forwards each
    /// click to the owning PasswordPlate.
    /// </summary>
    public class RedPasswordPlate : MonoBehaviour, IShowable, IInitializable<PasswordPlate>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        #region Public Fields

        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public Sprite _normalSprite, _highlightSprite;

        [Space] [SerializeField] public InteractBubble _bubble;

        #endregion

        #region Fields

        public PasswordPlate _passwordPlate;
        /// <summary>
        /// Starts false, so hover and click are ignored until PasswordPlate.OnMiniGameSolved
        /// enables them.
        /// </summary>
        public bool _interactable;

        public bool Interactable
        {
            get => _interactable;
            set
            {
                _interactable = value;

                // Turning off restores the normal sprite and hides the bubble, so no highlight
                // lingers. Turning on shows nothing until the pointer next enters.
                if (!_interactable)
                {
                    _spriteRenderer.sprite = _normalSprite;
                    _bubble.Hide();
                }
            }
        }

        #endregion

        #region Methods

        public void Init(PasswordPlate passwordPlate)
        {
            _passwordPlate = passwordPlate;
        }

        #endregion

        #region IShowable

        public void Show() => gameObject.SetActive(true);
        public void Hide() => gameObject.SetActive(false);

        #endregion

        #region EventSystems

        public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (_interactable)
            {
                _spriteRenderer.sprite = _highlightSprite;

                // NeedSolve is true only in the Evening period; otherwise the hover shows only the
                // highlight sprite.
                if (_passwordPlate.NeedSolve)
                {
                    _bubble.ChangeMessage(Strings.SolvePasswordPlateMessage());
                    _bubble.Show();
                }
            }
        }

        public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Resets whether or not the plate is interactable; when it is not, these values are
            // already set.
            _spriteRenderer.sprite = _normalSprite;
            _bubble.Hide();
        }

        public async void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (!_interactable)
                return;

            // When Interact reports false, the plate keeps its current sprite, bubble and flags.
            if (!await _passwordPlate.Interact())
                return;

            _spriteRenderer.sprite = _normalSprite;
            _bubble.Hide();

            ((RedPasswordPlate)_passwordPlate._normalDisplay)._spriteRenderer.gameObject.SetActive(false);
            // The setter enables the spot's collider and shows the normal plate.
            _passwordPlate.Interactable = true;
        }

        #endregion
    }

    public class PasswordPlate : SpotObject, IInitializable, ISubscriber
    {
        #region Public Fields

        [SerializeField] public NormalPasswordPlate _normalPasswordPlate;
        [SerializeField] public RedPasswordPlate _redPasswordPlate;

        #endregion

        #region Fields

        /// <summary>
        /// Read in Init and on each hover, so the bubble tracks the current period while the
        /// collider state is fixed at Init.
        /// </summary>
        public bool NeedSolve => PlayScene.PeriodObject.CurrentPeriod == Period.Evening;

        /// <summary>
        /// Setting true enables the collider and shows the normal plate. Setting false disables it
        /// and calls Hide, which hides the red plate.
        /// </summary>
        public override bool Interactable
        {
            get => _interactable;
            set
            {
                _interactable = value;

                if (_interactable)
                {
                    _collider.enabled = true;

                    _normalPasswordPlate.Show();
                }
                else
                {
                    _collider.enabled = false;

                    Hide();
                }
            }
        }

        #endregion

        /// <summary>
        /// _spotObjectData is assigned first because InsertNode reads CharacterPointID (2) from it.
        /// The local auto-play is one ordered chain: unlock, insert at that point, then click.
        /// </summary>
        public PasswordPlate()
        {
            _runAutoPlay = false;
            _spotObjectData = new SpotObjectData
            {
                CharacterPointID = 2,
                DisplayPriority = 2
            };
            _bubbleData = new BubbleData
            {
                BubbleOffset = new Vector3(0, 2.25f),
                Message = Strings.SolvePasswordPlateMessage
            };

            _localAutoPlays = new[]
            {
                new LocalAutoPlay
                {
                    _boolNodes = new[]
                    {
                        new LocalAutoPlay.ChoiceNode[]
                        {
                            new LocalAutoPlay.UnlockNode(),
                            new LocalAutoPlay.InsertNode(_spotObjectData.CharacterPointID, 2, 3).HoldUntil(30f, 40f),
                            new LocalAutoPlay.ClickNode()
                        }
                    }
                }
            };
        }

        #region Methods

        /// <summary>
        /// Mirrors the setter with NeedSolve. For example, Evening gives collider on and normal
        /// plate shown, while any other period gives collider off and red plate hidden.
        /// </summary>
        public void Init()
        {
            _interactable = NeedSolve;
            _bubble.ContentID = _spotObjectData.BubbleContentID;

            if (_interactable)
            {
                _collider.enabled = true;
                
                _normalPasswordPlate.Show();
            }
            else
            {
                _collider.enabled = false;
                
                Hide();
            }
        }

        public void SubscribeObserver()
        {
            // The handler filters on the mini-game ID, so other mini-games raising this event
            // change nothing.
            Events.MaintenanceRemoteControlZapperSolved.Subscribe(OnMiniGameSolved);
        }

        /// <summary>
        /// Show and Hide both act on the red plate; the setter shows the normal plate directly
        /// instead.
        /// </summary>
        public override void Show() => _redPasswordPlate.Show();
        public override void Hide() => _redPasswordPlate.Hide();

        #endregion

        #region Function

        /// <summary>
        /// Only the Maintenance ID gets past the check. It turns on the red plate's pointer
        /// handling and leaves the spot's Interactable unchanged.
        /// </summary>
        public void OnMiniGameSolved(MiniGameID miniGameID)
        {
            if (miniGameID != MiniGameID.Maintenance)
                return;

            _redPasswordPlate.Interactable = true;
        }
        
        #endregion
    }
}
