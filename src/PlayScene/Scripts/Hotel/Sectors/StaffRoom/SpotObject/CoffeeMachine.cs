/*
 * Models a staff-room coffee machine with two visuals: a plain view of the working machine and a
 * clickable view of the empty machine. CoffeeMachine, the spot object, picks at Init which view is
 * active: the empty machine and its collider appear only in the Evening period. The empty view
 * ignores the pointer until the maintenance mini-game solved event turns on its Interactable flag.
 * A successful click awaits CoffeeMachine.Interact(), then shows the normal display and switches
 * the spot off. EmptyCoffeeMachine.Init must receive the spot before any click, since the click
 * handler calls through _coffeeMachine.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Period = Obmelia.TimeID;

namespace Obmelia.PlayScene.Hotel.StaffRoom
{
    /// <summary>
    /// Plain visual with no input handling; showing or hiding only toggles its GameObject.
    /// </summary>
    public class NormalCoffeeMachine : MonoBehaviour, IShowable
    {
        #region IShowable

        public void Show() => gameObject.SetActive(true);
        public void Hide() => gameObject.SetActive(false);

        #endregion
    }

    /// <summary>
    /// Handles hover highlight, the refill bubble and clicks for the empty machine, and sends each
    /// click to the owning CoffeeMachine.
    /// </summary>
    public class EmptyCoffeeMachine : MonoBehaviour, IShowable, IInitializable<CoffeeMachine>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        #region Public Fields

        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public Sprite _normalSprite, _highlightSprite;

        [Space] [SerializeField] public InteractBubble _bubble;

        #endregion

        #region Fields

        public CoffeeMachine _coffeeMachine;
        /// <summary>
        /// Starts false, so hover and click do nothing until CoffeeMachine.OnMiniGameSolved sets
        /// Interactable to true.
        /// </summary>
        public bool _interactable;

        public bool Interactable
        {
            get => _interactable;
            set
            {
                _interactable = value;

                // Switching off restores the normal sprite and hides the bubble, so a hover in
                // progress leaves no highlight behind. Switching on changes nothing visible until
                // the next pointer enter.
                if (!_interactable)
                {
                    _spriteRenderer.sprite = _normalSprite;
                    _bubble.Hide();
                }
            }
        }

        #endregion

        #region Methods

        public void Init(CoffeeMachine coffeeMachine)
        {
            _coffeeMachine = coffeeMachine;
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

                // The sprite highlight shows whenever the view is interactable, but the bubble
                // also needs the scene-wide refill flag.
                if (PlayScene.RequireToRefillCoffeeMachine)
                {
                    _bubble.ChangeMessage(Strings.RefillCoffeeMachineMessage());
                    _bubble.Show();
                }
            }
        }

        public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Resets without checking _interactable; when the view is already off, these values
            // are already in place.
            _spriteRenderer.sprite = _normalSprite;
            _bubble.Hide();
        }

        public async void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (!_interactable)
                return;

            // If Interact reports false, nothing changes and the empty view stays clickable.
            if (!await _coffeeMachine.Interact())
                return;

            _coffeeMachine._normalDisplay.Show();
            // The spot's setter disables its collider and calls CoffeeMachine.Hide, which hides
            // this empty view.
            _coffeeMachine.Interactable = false;
        }

        #endregion
    }

    public class CoffeeMachine : SpotObject, IInitializable, ISubscriber
    {
        #region Public Fields

        [SerializeField] public NormalCoffeeMachine _normalCoffeeMachine;
        [SerializeField] public EmptyCoffeeMachine _emptyCoffeeMachine;

        #endregion

        #region Fields

        /// <summary>
        /// Read only in Init, so a period change after Init does not update the machine by itself.
        /// </summary>
        public bool NeedRefill => PlayScene.PeriodObject.CurrentPeriod == Period.Evening;

        /// <summary>
        /// Setting true enables the collider and shows the empty machine. Setting false disables it
        /// and calls Hide, which acts on the empty view, not the normal one.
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

                    _emptyCoffeeMachine.Show();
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
        /// Auto-play is off by default. The message is stored as a method group and is not called
        /// here. The single local auto-play entry is one ordered chain: unlock, then click.
        /// </summary>
        public CoffeeMachine()
        {
            _runAutoPlay = false;
            _spotObjectData = new SpotObjectData
            {
                DisplayPriority = 1
            };
            _bubbleData = new BubbleData
            {
                BubbleOffset = new Vector3(0, 3.5f),
                Message = Strings.RefillCoffeeMachineMessage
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
                            new LocalAutoPlay.ClickNode()
                        }
                    }
                }
            };
        }

        #region Methods

        /// <summary>
        /// Sets the same state as the setter, but from NeedRefill. For example, Evening gives
        /// collider on and empty machine shown, while any other period gives collider off and empty
        /// view hidden.
        /// </summary>
        public void Init()
        {
            _interactable = NeedRefill;
            _bubble.ContentID = _spotObjectData.BubbleContentID;

            if (_interactable)
            {
                _collider.enabled = true;
                
                _emptyCoffeeMachine.Show();
            }
            else
            {
                _collider.enabled = false;
                
                Hide();
            }
        }

        public void SubscribeObserver()
        {
            Events.MaintenanceRemoteControlZapperSolved.Subscribe(OnMiniGameSolved);
        }

        /// <summary>
        /// Show and Hide target different children: Show activates the normal machine and Hide
        /// deactivates the empty one.
        /// </summary>
        public override void Show() => _normalCoffeeMachine.Show();
        public override void Hide() => _emptyCoffeeMachine.Hide();

        #endregion

        #region Function

        /// <summary>
        /// Only the Maintenance ID reaches the assignment. It enables the empty view's pointer
        /// handling and leaves the spot's own Interactable unchanged.
        /// </summary>
        public void OnMiniGameSolved(MiniGameID miniGameID)
        {
            if (miniGameID != MiniGameID.Maintenance)
                return;

            _emptyCoffeeMachine.Interactable = true;
        }
        
        #endregion
    }
}
