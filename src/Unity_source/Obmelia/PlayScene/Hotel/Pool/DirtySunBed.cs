/*
 * Drives the dirty sun bed's view. Hovering highlights the sprite and shows the bubble, and
 * clicking with the mop opens the cleaning mini game. Input is accepted only while this view and
 * the SunBed given to Init are both interactable, the time is not Dawn and the bed is dirty. When
 * the game succeeds, the SunBed is marked clean and this view hides itself.
 */
#region

using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;

#endregion

namespace Obmelia.PlayScene.Hotel.Pool
{
    public class DirtySunBed : MonoBehaviour, IShowable, IInitializable<SunBed>, IPointerEnterHandler,
        IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites = new();
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites = new();

        [Space] [SerializeField] public InteractBubble _bubble;

        #region Member Variables

        public SunBed _sunBed;
        public bool _interactable = false;

        #endregion

        #region Getter

        /// <summary>
        /// Both sprite getters look up the current TimeID, so each dictionary needs an entry for
        /// every time of day in which the bed can be hovered.
        /// </summary>
        public Sprite NormalSprite => _normalSprites[TimeManager.CurrentTimeID];
        public Sprite HighlightSprite => _highlightSprites[TimeManager.CurrentTimeID];

        public bool Interactable
        {
            get => _interactable;
            // Turning interaction off also hides the bubble, so it cannot stay on screen after the
            // bed stops taking input.
            set
            {
                _interactable = value;
                if (value == false)
                    _bubble.Hide();
            }
        }

        #endregion

        #region Implementation of IInitializable<in SunBed>

        public void Init(SunBed sunBed)
        {
            _sunBed = sunBed;
        }

        #endregion

        #region Implementation of IShowable

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        #endregion

        #region Implementation of IPointerEnterHandler

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Both this view's flag and the SunBed's flag must be true. _sunBed is set by Init, so
            // Init has to run before any pointer event.
            if (!(Interactable && _sunBed.Interactable))
                return;

            TimeID currentTime = TimeManager.CurrentTimeID;
            if (currentTime == TimeID.Dawn ||
                _sunBed.CurrentDirty == false)
                return;

            UIManager.Instance.CursorUI.OnSpotObject();

            _spriteRenderer.sprite = HighlightSprite;
            _bubble.Show();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            // Exit restores the normal sprite and hides the bubble even when the enter was
            // rejected.
            _spriteRenderer.sprite = NormalSprite;
            _bubble.Hide();
        }

        #endregion

        #region Implementation of IPointerClickHandler

        public async void OnPointerClick(PointerEventData eventData)
        {
            if (!(Interactable && _sunBed.Interactable))
                return;

            TimeID currentTime = TimeManager.CurrentTimeID;
            if (currentTime == TimeID.Dawn ||
                _sunBed.CurrentDirty == false)
                return;

            // An empty hand and a held item other than the mop show the same Tool alert and leave
            // the bed dirty.
            if (!PlayDataManager.PlayData.onHand)
            {
                UIManager.Instance.ShowAlertUI(LocalizationString.Tool);
                return;
            }

            PlayData.InventoryItemEntry onItemEntry = PlayDataManager.PlayData.onItemEntry;
            if (!(onItemEntry.ItemID is ItemID.Mop))
            {
                UIManager.Instance.ShowAlertUI(LocalizationString.Tool);
                return;
            }

            // The room rating is clamped to 0..100 and scaled to 0..1. For example, 45 gives 0.45,
            // 150 gives 1 and -10 gives 0.
            float rewardOffset = Mathf.Clamp(PlayDataManager.PlayData.Room.Rating, 0f, 100f) /
                100f;
            bool result =
                await UIManager.Instance
                               .MiniGameAsyncPopup(new MiniGameCleanAsyncPopup(new UICleanMiniGame(
                                    new CleanMiniGame(MiniGameID.HotelPool_Sun,
                                        EventScheduleID.HotelPool_Sun)), rewardOffset))
                               .WaitAsync;

            // A false result leaves the bed dirty and the cursor unchanged.
            if (!result)
                return;

            UIManager.Instance.CursorUI.OnDefault();

            // Once the bed is clean, later hovers and clicks on this view return early.
            _sunBed.CurrentDirty = false;

            Hide();
        }

        #endregion
    }
}
