/*
 * Shows a bathroom basin in a clean or a dirty form, depending on whether the
 * MsWashingFaceAndBrushingTeeth mini game still counts as undone. Basin owns both forms: Init
 * links the DirtyBasin back to it and then Show picks one form, and a cleared event for that mini
 * game runs Show again. DirtyBasin reads the current time through its Basin to pick time-of-day
 * sprites, highlights on hover, and on click starts the mini game while the popup-state flag is
 * raised.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using Obmelia.PlayScene.Home.MiniGame;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.BathRoom
{
    public class Basin : SpotObject, IInitializable, ISubscriber
    {
        [SerializeField] public NormalBasin _normalBasin;
        [SerializeField] public DirtyBasin _dirtyBasin;

        #region Properties
        /// <summary>
        /// True unless the save records the mini game as cleared and B.GetPercentage(Percentage)
        /// also returns true; the &amp;&amp; short-circuits, so that check runs only once the game
        /// is cleared.
        /// </summary>
        public bool NeedClean => !(Save.HomeMiniGame.IsGameCleared(MiniGameID.MsWashingFaceAndBrushingTeeth) && B.GetPercentage(Percentage));

        // A cleared chore stays done with this chance (percent)
        public const int Percentage = 100;
        public (TimeID time, int day) cc => (TimeManager.GlobalCurrentTime, TimeManager.Instance.CurrentDay);
        /// <summary>
        /// Interactable's getter reads through this, so it returns the value last requested even
        /// when the dirty basin was forced off below.
        /// </summary>
        public bool N { get => _interactable; set => _interactable = value; }
        public bool VisibleKitchen => !NeedClean;

        public override bool Interactable
        {
            get => N;
            set
            {
                N = value;

                _normalBasin.gameObject.SetActive(VisibleKitchen);

                // Only the value passed on to the child is overridden; setting true during
                // BathRoomClean leaves Interactable true but _dirtyBasin.Interactable false.
                if (B.GetCurrentEventID() == GoEventID.BathRoomClean) { value = false; }

                _dirtyBasin.Interactable = value;
            }
        }
        #endregion

        #region Core
        /// <summary>
        /// The back-reference must be set before Hide, because DirtyBasin.Hide already reads the
        /// time through _basin to pick its sprite.
        /// </summary>
        public void Init()
        {
            _dirtyBasin.Init(this);
            _dirtyBasin.Hide();
            Show();
        }

        public void SubscribeObserver()
        {
            MiniGameManager.Publisher.OnMiniGameClearedEvent.Subscribe(OnMiniGameCleared);
        }

        public void OnMiniGameCleared(MiniGameID miniGameID)
        {
            if (miniGameID != MiniGameID.MsWashingFaceAndBrushingTeeth) { return; }

            Show();
        }
        #endregion

        #region Show and Hide
        /// <summary>
        /// One form ends up active: the dirty one when cleaning is needed, with the normal object
        /// switched off directly, otherwise the normal one with the dirty one hidden.
        /// </summary>
        public override void Show()
        {
            if (NeedClean) { _dirtyBasin.Show(); _normalBasin.gameObject.SetActive(false); }
            else { _normalBasin.Show(); _dirtyBasin.Hide(); }
        }

        public override void Hide()
        {
            _dirtyBasin.Hide();

            _normalBasin.Hide();
        }
        #endregion
    }

    public class DirtyBasin: MonoBehaviour, IShowable, IInitializable<Basin>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        #region Components
        [field: SerializeField] public SpriteRenderer _spriteRenderer;

        [field: SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites;

        [field: SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites;

        [field: SerializeField, Space] public InteractBubble _bubble;
        #endregion

        #region Data
        public Basin _basin;
        public bool _interactable;
        #endregion

        #region Properties
        public Sprite NormalSprite
        {
            get
            {
                TimeID currentTime = _basin.cc.time;

                #region local methods
                bool IsTrue(TimeID time) => currentTime.HasFlag(time);
                bool IsTimeZoneMet(TimeID timeID) => _normalSprites.AsTable().Keys.Cast<TimeID>().Contains(timeID);
                #endregion

                // An exact key for the current time wins; otherwise the first key, in the table's
                // key order, whose flag bits are all in the current time. With no match, First
                // throws InvalidOperationException, so every time value in use needs a covering
                // key.
                return _normalSprites[
                    IsTimeZoneMet(currentTime) ? currentTime : _normalSprites.AsTable().Keys.ToArray().First(IsTrue)
                ];
            }
        }

        public Sprite HighlightSprite
        {
            get
            {
                TimeID currentTime = _basin.cc.time;

                #region local methods
                bool IsTrue(TimeID time) => currentTime.HasFlag(time);
                bool IsTimeZoneMet(TimeID timeID) => _highlightSprites.AsTable().Keys.Cast<TimeID>().Contains(timeID);
                #endregion

                return _highlightSprites[
                    IsTimeZoneMet(currentTime)
                        ? currentTime
                        : _highlightSprites.AsTable().Keys.ToArray().First(IsTrue)
                ];
            }
        }

        public bool Interactable
        {
            get => _interactable;
            set
            {
                _interactable = value;
            }
        }
        #endregion

        #region Core
        public void Init(Basin basin) => _basin = basin;
        #endregion

        #region Show and Hide
        /// <summary>
        /// Both Show and Hide reset to the normal sprite, so a highlight left by a hover does not
        /// carry over to the next appearance.
        /// </summary>
        public void Show() { _spriteRenderer.sprite = NormalSprite; gameObject.SetActive(true); }
        public void Hide() { _spriteRenderer.sprite = NormalSprite; gameObject.SetActive(false); }
        #endregion

        #region Event
        /// <summary>
        /// Hover effects are skipped when not interactable or while the popup-state flag is set, as
        /// it is during the mini game started by a click.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!Interactable) { return; }

            if (DevelopMenu.B.isPopupState) { return; }

            _bubble.Show();
            _spriteRenderer.sprite = HighlightSprite;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (!Interactable) { return; }

            if (DevelopMenu.B.isPopupState) { return; }

            _bubble.Hide();
            _spriteRenderer.sprite = NormalSprite;
        }

        /// <summary>
        /// The popup-state flag stays raised for as long as the awaited mini-game task runs, which
        /// keeps both hover handlers inert; the click itself checks only the interactable flag.
        /// </summary>
        public async void OnPointerClick(PointerEventData eventData)
        {
            if (!_interactable) { return; }

            _bubble.Hide();

            DevelopMenu.B.isPopupState = true;

            await _BaseScene.miniGameManager.StartMiniGame(MiniGameID.MsWashingFaceAndBrushingTeeth);

            DevelopMenu.B.isPopupState = false;
        }
        #endregion
    }

    public class NormalBasin : MonoBehaviour, IShowable
    {
        #region Show
        public void Show() => gameObject.SetActive(true);
        #endregion

        #region Hide
        public void Hide() => gameObject.SetActive(false);
        #endregion
    }
}
