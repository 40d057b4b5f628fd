/*
 * Spot object that chooses between the normal and empty table views from its room's current set
 * point, and keeps the flags of both views and the room in step. At HotelLeft the empty view is
 * shown. Elsewhere the normal view shows with all flags on, and setting Interactable to false
 * turns them all off. Observers on the mini-game menu reopen the table menu and swap in the empty
 * view.
 */
#region

using UnityEngine;

#endregion

namespace Obmelia.PlayScene.Hotel.Room
{
    public class HotelRoomTable : SpotObject, IInitializable, ISubscriber
    {
        [SerializeField] public NormalHotelRoomTable _normalHotelRoomTable;
        [SerializeField] public EmptyHotelRoomTable _emptyHotelRoomTable;

        #region Getter

        /// <summary>
        /// Null when the parent is not a HotelRoom, which the Unity null checks below depend on.
        /// </summary>
        public HotelRoom HotelRoom => Parent as HotelRoom;
        public bool NeedRefill => HotelRoom.CurrentSetPoint == (int)SetPointID.HotelLeft;

        public override bool Interactable
        {
            get => base.Interactable;
            // true re-runs the time-based update, which turns all three flags on unless the room
            // is at HotelLeft. false clears the flags on both views and the room.
            set
            {
                base.Interactable = value;
                if (value)
                    UpdateStateBasedOnTime(TimeManager.CurrentTimeID);
                else
                    _emptyHotelRoomTable.Interactable = _normalHotelRoomTable.Interactable =
                        HotelRoom.Interactable = false;
            }
        }

        #endregion

        public void Init()
        {
            // Reads HotelRoom.Hotel, so the parent must be set. HotelRoom.Init calls this only
            // after its own base Init.
            Owner = HotelRoom.Hotel.Player;
        }

        public void SubscribeObserver()
        {
            if (!HotelRoom)
                return;

            // The first pair reopens the table menu on the mini-game close notification, and the
            // second pair swaps the normal view for the empty one.
            ObserverManager.UnregisterObserver(_ =>
            {
                HotelRoom.Hotel.MiniGameMenu.gameObject.SetActive(true);
                HotelRoom.Hotel.MiniGameMenu.ShowMenu(MiniGameID.HotelRoom_Table);
            }, (int)PopupUIName.MiniGameMenu, (int)CloseID.MiniGame, (int)MiniGameID.HotelRoom_Table);
            ObserverManager.RegisterObserver(_ =>
            {
                HotelRoom.Hotel.MiniGameMenu.gameObject.SetActive(true);
                HotelRoom.Hotel.MiniGameMenu.ShowMenu(MiniGameID.HotelRoom_Table);
            }, (int)PopupUIName.MiniGameMenu, (int)CloseID.MiniGame, (int)MiniGameID.HotelRoom_Table);

            ObserverManager.UnregisterObserver(_ =>
            {
                _normalHotelRoomTable.Hide();
                _emptyHotelRoomTable.Show();
            }, (int)PopupUIName.MiniGameMenu, (int)MiniGameID.HotelRoom_Table);
            ObserverManager.RegisterObserver(_ =>
            {
                _normalHotelRoomTable.Hide();
                _emptyHotelRoomTable.Show();
            }, (int)PopupUIName.MiniGameMenu, (int)MiniGameID.HotelRoom_Table);
        }

        public override void Show()
        {
            base.Show();
            // At HotelLeft the empty view shows without touching any flags. Elsewhere the
            // time-based update shows the normal view.
            bool hasPlayer = HotelRoom.CurrentSetPoint == (int)SetPointID.HotelLeft;
            if (hasPlayer)
            {
                _emptyHotelRoomTable.Show();
                _normalHotelRoomTable.Hide();
                return;
            }

            UpdateStateBasedOnTime(TimeManager.CurrentTimeID);
        }

        public override void Hide()
        {
            base.Hide();
            _emptyHotelRoomTable.Hide();
            _normalHotelRoomTable.Hide();
        }

        private void UpdateStateBasedOnTime(TimeID timeID, bool isPlayerEntered = false)
        {
            if (!HotelRoom || HotelRoom.CurrentSetPoint == (int)SetPointID.HotelLeft)
                return;

            // With isPlayerEntered left false, all three flags become true.
            _emptyHotelRoomTable.Interactable = _normalHotelRoomTable.Interactable = HotelRoom.Interactable =
                !isPlayerEntered;

            _normalHotelRoomTable.Show();
            _emptyHotelRoomTable.Hide();
        }
    }
}
