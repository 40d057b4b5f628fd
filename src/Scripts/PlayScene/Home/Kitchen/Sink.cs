/*
 * Shows the kitchen sink as a normal object or as a dirty sink tied to the MsDishWashing mini
 * game. Sink links the dirty view to itself in Init and picks one view in Show. It runs Show again
 * on the game's cleared event and on each timely refresh, where it may also reset interactability
 * from the remaining play count. DirtySink reads the time through its Sink to pick time-of-day or
 * dark sprites, highlights on hover when lit and with no popup state, and starts the mini game on
 * click.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using Obmelia.PlayScene.Home.MiniGame;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.Kitchen
{
    public class DirtySink: MonoBehaviour, IShowable, IInitializable<Sink>, IPointerEnterHandler,
        IPointerExitHandler, IPointerClickHandler
    {
        #region Components
        [field: SerializeField] public SpriteRenderer _spriteRenderer;

        [field: SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites;

        [field: SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites;

        [field: SerializeField] public Sprite _normalDarkSprite;

        [field: SerializeField] public Sprite _highlightDarkSprite;

        [field: SerializeField, Space] public InteractBubble _bubble;
        #endregion

        #region Data
        public Sink _sink;
        public bool _interactable;
        #endregion

        #region Properties
        /// <summary>
        /// An exact match against Night or LateNight; at those times the fixed dark sprite is used
        /// and hover effects are suppressed.
        /// </summary>
        public bool IsLightOn => _sink.cc.time is not (TimeID.Night or TimeID.LateNight);

        public Sprite NormalSprite
        {
            get
            {
                TimeID currentTime = _sink.cc.time;

                #region local methods
                bool IsTrue(TimeID time) => currentTime.HasFlag(time);
                bool IsTimeZoneMet(TimeID timeID) => _normalSprites.AsTable().Keys.Cast<TimeID>().Contains(timeID);
                #endregion

                // An exact key for the current time if present, else the first key whose bits are
                // all contained in it; First throws InvalidOperationException when none match.
                return _normalSprites[
                    IsTimeZoneMet(currentTime) ? currentTime : _normalSprites.AsTable().Keys.ToArray().First(IsTrue)
                ];
            }
        }

        public Sprite HighlightSprite
        {
            get
            {
                TimeID currentTime = _sink.cc.time;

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
        public void Init(Sink sink) => _sink = sink;
        #endregion

        #region Show and Hide
        /// <summary>
        /// Both Show and Hide reset the sprite so no highlight carries over; _sink must already be
        /// set, since IsLightOn reads the time through it.
        /// </summary>
        public void Show() { _spriteRenderer.sprite = IsLightOn ? NormalSprite : _normalDarkSprite; gameObject.SetActive(true); }
        public void Hide() { _spriteRenderer.sprite = IsLightOn ? NormalSprite : _normalDarkSprite; gameObject.SetActive(false); }
        #endregion

        #region Event
        /// <summary>
        /// Any one of three guards leaves the sprite and bubble unchanged: not interactable, light
        /// off, or the popup-state flag set.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!Interactable) { return; }

            if (!IsLightOn) { return; }
            if (DevelopMenu.B.isPopupState) { return; }

            _bubble.Show();
            _spriteRenderer.sprite = HighlightSprite;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (!Interactable) { return; }

            if (!IsLightOn) { return; }
            if (DevelopMenu.B.isPopupState) { return; }

            _bubble.Hide();
            _spriteRenderer.sprite = NormalSprite;
        }

        /// <summary>
        /// The popup-state flag is held for the whole awaited mini game so the hover handlers stay
        /// inert, and it is lowered only after the task completes.
        /// </summary>
        public async void OnPointerClick(PointerEventData eventData)
        {
            if (!_interactable) { return; }

            _bubble.Hide();

            DevelopMenu.B.isPopupState = true;

            await _BaseScene.miniGameManager.StartMiniGame(MiniGameID.MsDishWashing);

            DevelopMenu.B.isPopupState = false;
        }
        #endregion
    }

    public class NormalSink : MonoBehaviour, IShowable
    {
        #region Show
        public void Show() => gameObject.SetActive(true);
        #endregion

        #region Hide
        public void Hide() => gameObject.SetActive(false);
        #endregion
    }

    public class Sink : SpotObject, IInitializable, ISubscriber, ITimelyRefresh
    {
        [SerializeField] public NormalSink _normalSink;
        [SerializeField] public DirtySink _dirtySink;

        #region Properties
        /// <summary>
        /// True unless the save marks MsDishWashing as cleared and B.GetPercentage(Percentage)
        /// returns true; IsWashingDishes below returns this same value.
        /// </summary>
        public bool NeedClean => !(Save.HomeMiniGame.IsGameCleared(MiniGameID.MsDishWashing) && B.GetPercentage(Percentage));

        // A cleared chore stays done with this chance (percent)
        public const int Percentage = 100;
        public (TimeID time, int day) cc => (TimeManager.GlobalCurrentTime, TimeManager.Instance.CurrentDay);
        public bool N { get => _interactable; set => _interactable = value; }
        public bool VisibleKitchen => !NeedClean;
        public bool IsWashingDishes => NeedClean;

        public override bool Interactable
        {
            get => N;
            set
            {
                // N keeps the requested value; the normal sink is active only when clean, and
                // during KitchenClean the dirty sink is forced non-interactable.
                N = value;

                _normalSink.gameObject.SetActive(VisibleKitchen);

                if (B.GetCurrentEventID() == GoEventID.KitchenClean) { value = false; }

                _dirtySink.Interactable = value;
            }
        }
        #endregion

        #region Core
        /// <summary>
        /// The back-reference is set before Hide, because Hide already reads the time through it.
        /// </summary>
        public void Init() { _dirtySink.Init(this); _dirtySink.Hide(); }

        public void SubscribeObserver()
        {
            MiniGameManager.Publisher.OnMiniGameClearedEvent.Subscribe(OnMiniGameCleared);
        }

        public void OnMiniGameCleared(MiniGameID miniGameID)
        {
            if (miniGameID != MiniGameID.MsDishWashing) { return; }

            Show();
        }
        #endregion

        #region Show and Hide
        /// <summary>
        /// One view is active afterwards: the dirty sink while dishes need washing, with the normal
        /// object switched off directly, otherwise the normal sink with the dirty one hidden.
        /// </summary>
        public override void Show()
        {
            if (IsWashingDishes) { _dirtySink.Show(); _normalSink.gameObject.SetActive(false); }
            else { _normalSink.Show(); _dirtySink.Hide(); }
        }

        public override void Hide()
        {
            _dirtySink.Hide();

            _normalSink.Hide();
        }
        #endregion

        #region Refresh
        public void RefreshTimely()
        {
            Show();

            // Only when the game is flagged as reset does interactability follow the remaining
            // count: 0 or less gives false and any positive count gives true, so 0 gives false and
            // 2 gives true.
            if (Save.HomeMiniGame.IsGameReset(MiniGameID.MsDishWashing))
            {
                Interactable = !(Save.HomeMiniGame.RemainingGameCount(MiniGameID.MsDishWashing) <= 0);
            }
        }
        #endregion
    }
}
