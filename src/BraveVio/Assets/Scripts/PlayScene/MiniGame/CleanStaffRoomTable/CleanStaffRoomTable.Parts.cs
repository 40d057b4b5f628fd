using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MiniGame.CleanStaffRoomTable
{
    // Releasing a grabbed piece over the trash can throws it away; the game closes when the table is empty.
    // Each round lays the pieces out again where Init found them.
    public partial class CleanStaffRoomTable
    {
        public override void ResetForPlay()
        {
            foreach (var trash in _trashes.Values)
            {
                IsInTrashCans[trash.ID] = false;
                trash.RectTransform.SetParent(_trashCanInsideRectTransform);
                trash.RectTransform.localScale = UnityEngine.Vector3.one;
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
