/*
 * Empty table view. While both it and its HotelRoomTable are interactable, it highlights on hover
 * and, on click, starts the table mini game from the item on hand. A successful game releases the
 * held item and switches interaction off here and on the table, and the table then disables the
 * normal view and the room as well.
 */
#region

using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

#endregion

namespace Obmelia.PlayScene.Hotel.Room
{
    public class
        EmptyHotelRoomTable : MonoBehaviour, IShowable, IInitializable<HotelRoomTable>, IPointerEnterHandler,
        IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public Sprite _normalSprite, _highlightSprite;

        [Space] [SerializeField] public InteractBubble _bubble;

        #region Member Variables

        public HotelRoomTable _hotelRoomTable;
        public bool _interactable = false;

        #endregion

        #region Getter

        public bool Interactable
        {
            get => _interactable;
            set
            {
                // Setting false also hides the bubble.
                _interactable = value;
                if (value == false)
                    _bubble.Hide();
            }
        }

        #endregion

        #region Implementation of IInitializable<in HotelRoomTable>

        public void Init(HotelRoomTable hotelRoomTable)
        {
            _hotelRoomTable = hotelRoomTable;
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
            // Hover needs both this view and the parent table to be interactable. _hotelRoomTable
            // comes from Init, so Init must run first.
            if (!(Interactable && _hotelRoomTable.Interactable))
                return;
            _spriteRenderer.sprite = _highlightSprite;
            _bubble.Show();

            UIManager.Instance.CursorUI.OnSpotObject();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _spriteRenderer.sprite = _normalSprite;
            _bubble.Hide();
        }

        #endregion

        #region Implementation of IPointerClickHandler

        public async void OnPointerClick(PointerEventData eventData)
        {
            // The click returns silently, with no alert, when either flag is off or nothing is on
            // hand.
            if (!(Interactable && _hotelRoomTable.Interactable) || !PlayDataManager.PlayData.onHand)
                return;

            PlayData.InventoryItemEntry onItemEntry = PlayDataManager.PlayData.onItemEntry;

            // Only a held item carrying a SixProperty value can start the table game. Its palette
            // supplies the item and event schedule IDs.
            if (!onItemEntry.SixProperty.HasValue)
                return;
            // The rating is clamped to 0..100 and divided by 100, so a rating of 80 gives 0.8.
            float rewardOffset = Mathf.Clamp(PlayDataManager.PlayData.Room.Rating, 0f, 100f) /
                100f;

            EventSchedule.Palette palette = onItemEntry.Palette;
            bool result =
                await UIManager.Instance.MiniGameAsyncPopup(new MiniGameTableAsyncPopup(new UITableMiniGame(
                             new TableMiniGame(palette.ItemID, palette.EventScheduleID,
                                 onItemEntry.SixProperty
                                            .Value), rewardOffset)))
                            .WaitAsync;

            if (!result)
                return;

            UIManager.Instance.CursorUI.OnDefault();

            PlayDataManager.PlayData.OnHand = false;

            // Disabling the table runs its setter, which also clears the normal view's flag and
            // the room's flag.
            Interactable = false;
            _hotelRoomTable.Interactable = false;
        }

        #endregion
    }
}
