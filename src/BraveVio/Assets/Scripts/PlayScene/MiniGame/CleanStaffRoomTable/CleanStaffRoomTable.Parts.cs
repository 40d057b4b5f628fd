using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MiniGame.CleanStaffRoomTable
{
    // Releasing a grabbed piece over the trash can throws it away; the game closes when the table is empty
    public partial class CleanStaffRoomTable
    {
        public override void ResetForPlay()
        {
            foreach (var trash in _trashes.Values)
            {
                IsInTrashCans[trash.ID] = false;
                trash.Image.enabled = true;
                trash.SetActiveDragPoint(false);
            }
            _draggingStaffRoomTableTrash = null;
            _isOnTrashCan = false;
        }
    }

    public partial class StaffRoomTableTrash : IPointerUpHandler
    {
        public void OnPointerUp(PointerEventData eventData)
        {
            if (_cleanStaffRoomTable._draggingStaffRoomTableTrash != this) return;
            _cleanStaffRoomTable.MiniGameLogic();
            _cleanStaffRoomTable._draggingStaffRoomTableTrash = null;
        }
    }
}
