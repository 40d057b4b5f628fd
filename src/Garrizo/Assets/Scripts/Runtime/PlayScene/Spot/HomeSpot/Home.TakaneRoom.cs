using System.Collections.Generic;

namespace Obmelia.PlayScene.Home
{
    public partial class Home
    {
        static readonly RoomID[] GuestRooms = { RoomID.AsamiRoom, RoomID.TakaneRoom };

        public RoomID HomeRoomID => CurrentRoom;

        public TimeID CurrentTime => TimeManager.CurrentTimeID;

        public HomeDialogData HomeDialogDataSO { get; } = new();

        // The guests' rooms open up (their objects shown) or close (hidden), except the one the player is in.
        public void ShowAllGuestsRoom()
        {
            foreach (var id in GuestRooms)
                if (_rooms.TryGetValue(id, out var room)) room.Show();
        }

        public void HideAllGuestsRoom()
        {
            foreach (var id in GuestRooms)
                if (id != CurrentRoom && _rooms.TryGetValue(id, out var room)) room.Hide();
        }
    }
}
