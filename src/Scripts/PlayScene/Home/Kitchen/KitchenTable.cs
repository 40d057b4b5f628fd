/*
 * Shows the kitchen table with a dirty overlay that appears while the MsTableCleaning mini game
 * still counts as undone. KitchenTable drives both parts: Show calls the normal table's Show and
 * then shows or hides the dirty overlay by NeedClean, and the cleared event for that game runs
 * Show again. DirtyKitchenTable picks time-of-day sprites through its KitchenTable reference,
 * highlights on hover, and on click starts the mini game with the popup-state flag raised.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using Obmelia.PlayScene.Home.MiniGame;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.Kitchen
{
    public class DirtyKitchenTable: MonoBehaviour, IShowable, IInitializable<KitchenTable>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        #region Components
        [field: SerializeField] public SpriteRenderer _spriteRenderer;

        [field: SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites;

        [field: SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites;

        [field: SerializeField, Space] public InteractBubble _bubble;
        #endregion

        #region Data
        public KitchenTable _kitchenTable;
        public bool _interactable;
        #endregion

        #region Properties
        public Sprite NormalSprite
        {
            get
            {
                // Both sprite getters read the time through _kitchenTable, so that reference must
                // be assigned before Show or any hover runs.
                TimeID currentTime = _kitchenTable.cc.time;

                #region local methods
                bool IsTrue(TimeID time) => currentTime.HasFlag(time);
                bool IsTimeZoneMet(TimeID timeID) => _normalSprites.AsTable().Keys.Cast<TimeID>().Contains(timeID);
                #endregion

                // An exact key for the current time is used if present, else the first key whose
                // flag bits the current time contains; when none match, First throws
                // InvalidOperationException.
                return _normalSprites[
                    IsTimeZoneMet(currentTime) ? currentTime : _normalSprites.AsTable().Keys.ToArray().First(IsTrue)
                ];
            }
        }

        public Sprite HighlightSprite
        {
            get
            {
                TimeID currentTime = _kitchenTable.cc.time;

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
        public void Init(KitchenTable kitchenTable) => _kitchenTable = kitchenTable;
        #endregion

        #region Show and Hide
        /// <summary>
        /// Activates first, then sets the normal sprite, which clears any leftover highlight; Hide
        /// leaves the sprite as it is.
        /// </summary>
        public void Show() { gameObject.SetActive(true); _spriteRenderer.sprite = NormalSprite; }
        public void Hide() => gameObject.SetActive(false);
        #endregion

        #region Event
        /// <summary>
        /// Skipped when not interactable or while the popup-state flag is set.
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
        /// The popup-state flag is held for the whole awaited mini game, keeping the hover handlers
        /// inert; it is lowered only after the task completes.
        /// </summary>
        public async void OnPointerClick(PointerEventData eventData)
        {
            if (!_interactable) { return; }

            _bubble.Hide();

            DevelopMenu.B.isPopupState = true;

            await _BaseScene.miniGameManager.StartMiniGame(MiniGameID.MsTableCleaning);

            DevelopMenu.B.isPopupState = false;
        }
        #endregion
    }

    public class NormalKitchenTable : MonoBehaviour, IShowable
    {
        #region Show
        public void Show() {}
        #endregion

        #region Hide
        public void Hide(){}
        #endregion
    }

    public class KitchenTable : SpotObject, IInitializable, ISubscriber
    {
        [SerializeField] public NormalKitchenTable _normalKitchenTable;
        [SerializeField] public DirtyKitchenTable _dirtyKitchenTable;

        #region Properties
        /// <summary>
        /// True unless the save marks MsTableCleaning as cleared and B.GetPercentage(Percentage)
        /// returns true; that check is not evaluated when the game is not cleared.
        /// </summary>
        public bool NeedClean => !(Save.HomeMiniGame.IsGameCleared(MiniGameID.MsTableCleaning) && B.GetPercentage(Percentage));

        // A cleared chore stays done with this chance (percent)
        public const int Percentage = 100;
        public (TimeID time, int day) cc => (TimeManager.GlobalCurrentTime, TimeManager.Instance.CurrentDay);
        public bool N { get => _interactable; set => _interactable = value; }

        public override bool Interactable
        {
            get => N;
            set
            {
                N = value;

                // N keeps the requested value, but during KitchenClean the dirty table receives
                // false; setting true then leaves Interactable true and the dirty table
                // non-interactable.
                if (B.GetCurrentEventID() == GoEventID.KitchenClean) { value = false; }

                _dirtyKitchenTable.Interactable = value;
            }
        }
        #endregion

        #region Core
        /// <summary>
        /// The overlay starts hidden until Show evaluates NeedClean.
        /// </summary>
        public void Init() => _dirtyKitchenTable.Hide();

        public void SubscribeObserver()
        {
            MiniGameManager.Publisher.OnMiniGameClearedEvent.Subscribe(OnMiniGameCleared);
        }

        /// <summary>
        /// Reacts only to MsTableCleaning; running Show again reads the updated save and hides the
        /// overlay once NeedClean turns false.
        /// </summary>
        public void OnMiniGameCleared(MiniGameID miniGameID)
        {
            if (miniGameID != MiniGameID.MsTableCleaning) { return; }

            Show();
        }
        #endregion

        #region Show and Hide
        /// <summary>
        /// Only the dirty overlay depends on NeedClean; the normal table's Show is called either
        /// way.
        /// </summary>
        public override void Show()
        {
            _normalKitchenTable.Show();

            if (NeedClean) { _dirtyKitchenTable.Show(); } else { _dirtyKitchenTable.Hide(); }
        }

        public override void Hide()
        {
            _dirtyKitchenTable.Hide();

            _normalKitchenTable.Hide();
        }
        #endregion
    }
}
