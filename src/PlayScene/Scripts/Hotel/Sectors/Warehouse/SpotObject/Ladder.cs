/*
 * Models a warehouse ladder as a normal ladder visual, a clickable fallen ladder and the Ladder
 * spot object that ties them together. Ladder.Init reads the period: in the Evening the collider
 * is enabled and the normal ladder is shown, and in any other period the fallen ladder is hidden.
 * The fallen ladder ignores the pointer until the maintenance mini-game solved event enables it. A
 * click awaits Ladder.Interact(). On success it resets the highlight, hides the sprite object of
 * the spot's normal display and sets the spot interactable. FallenLadder.Init must receive the
 * Ladder before any hover or click, since both use _ladder.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Period = Obmelia.TimeID;

namespace Obmelia.PlayScene.Hotel.Warehouse
{
    /// <summary>
    /// Handles hover highlight, the clean bubble and clicks for the fallen ladder, and sends each
    /// click to the owning Ladder.
    /// </summary>
    public class FallenLadder : MonoBehaviour, IShowable, IInitializable<Ladder>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        #region Public Fields

        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public Sprite _normalSprite, _highlightSprite;

        [Space] [SerializeField] public InteractBubble _bubble;

        #endregion

        #region Fields

        public Ladder _ladder;
        /// <summary>
        /// Starts false, so pointer events do nothing until Ladder.OnMiniGameSolved sets
        /// Interactable to true.
        /// </summary>
        public bool _interactable;

        public bool Interactable
        {
            get => _interactable;
            set
            {
                _interactable = value;

                // Switching off restores the normal sprite and hides the bubble. Switching on
                // waits for the next pointer enter to change anything.
                if (!_interactable)
                {
                    _spriteRenderer.sprite = _normalSprite;
                    _bubble.Hide();
                }
            }
        }

        #endregion

        #region Methods

        public void Init(Ladder ladder)
        {
            _ladder = ladder;
        }

        #endregion

        #region IShowable

        public void Show() => gameObject.SetActive(true);
        public void Hide() => gameObject.SetActive(false);

        #endregion

        #region EventSystems

        public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // While the scene-wide password-plate flag is set, hovering shows neither the
            // highlight nor the bubble, even when the ladder is interactable.
            if (PlayScene.RequireToSolvePasswordPlate)
                return;

            if (_interactable)
            {
                _spriteRenderer.sprite = _highlightSprite;

                // NeedClean is true only in the Evening period; in other periods only the
                // highlight appears.
                if (_ladder.NeedClean)
                {
                    _bubble.ChangeMessage(Strings.CleanLadderMessage());
                    _bubble.Show();
                }
            }
        }

        public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
        {
            _spriteRenderer.sprite = _normalSprite;
            _bubble.Hide();
        }

        public async void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (!_interactable)
                return;

            // A false result leaves the sprite, bubble and flags untouched.
            if (!await _ladder.Interact())
                return;

            _spriteRenderer.sprite = _normalSprite;
            _bubble.Hide();

            ((FallenLadder)_ladder._normalDisplay)._spriteRenderer.gameObject.SetActive(false);
            // The setter enables the collider and shows the normal ladder.
            _ladder.Interactable = true;
        }

        #endregion
    }

    public class NormalLadder : MonoBehaviour, IShowable
    {
        #region IShowable

        public void Show() => gameObject.SetActive(true);
        public void Hide() => gameObject.SetActive(false);

        #endregion
    }

    public class Ladder : SpotObject, IInitializable, ISubscriber
    {
        #region Public Fields

        [SerializeField] public NormalLadder _normalLadder;
        [SerializeField] public FallenLadder _fallenLadder;

        #endregion

        #region Fields

        /// <summary>
        /// Read in Init and on hover, so the bubble follows the current period while the collider
        /// state is fixed at Init.
        /// </summary>
        public bool NeedClean => PlayScene.PeriodObject.CurrentPeriod == Period.Evening;

        /// <summary>
        /// Setting true enables the collider and shows the normal ladder. Setting false disables it
        /// and calls Hide, which hides the fallen ladder.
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

                    _normalLadder.Show();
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
        /// _spotObjectData must be assigned before _localAutoPlays, because InsertNode reads
        /// CharacterPointID (2) from it. The local auto-play is one ordered chain: unlock, insert
        /// at that point, then click.
        /// </summary>
        public Ladder()
        {
            _runAutoPlay = false;
            _spotObjectData = new SpotObjectData
            {
                CharacterPointID = 2,
                DisplayPriority = 1
            };
            _bubbleData = new BubbleData
            {
                BubbleOffset = new Vector3(0, 2.25f),
                Message = Strings.CleanLadderMessage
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
                            new LocalAutoPlay.InsertNode(_spotObjectData.CharacterPointID, 2, 2).HoldUntil(30f, 40f),
                            new LocalAutoPlay.ClickNode()
                        }
                    }
                }
            };
        }

        #region Methods

        /// <summary>
        /// Mirrors the setter, using NeedClean. For example, Evening gives collider on and normal
        /// ladder shown, while any other period gives collider off and fallen ladder hidden.
        /// </summary>
        public void Init()
        {
            _interactable = NeedClean;
            _bubble.ContentID = _spotObjectData.BubbleContentID;

            if (_interactable)
            {
                _collider.enabled = true;
                
                _normalLadder.Show();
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
        /// Both overrides act on the fallen ladder; the setter shows the normal ladder directly
        /// instead of calling Show.
        /// </summary>
        public override void Show() => _fallenLadder.Show();
        public override void Hide() => _fallenLadder.Hide();

        #endregion

        #region Function

        /// <summary>
        /// Only the Maintenance ID passes. It enables the fallen ladder's pointer handling and
        /// leaves the Ladder's own Interactable unchanged.
        /// </summary>
        public void OnMiniGameSolved(MiniGameID miniGameID)
        {
            if (miniGameID != MiniGameID.Maintenance)
                return;

            _fallenLadder.Interactable = true;
        }
        #endregion
    }
}
