/*
 * Relays pointer hover to CleanStaffRoomTable: entering the can sets its on-can flag true and
 * leaving sets it false. MiniGameLogic reads that flag to choose between dropping the held piece
 * in and sending it back.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MiniGame.CleanStaffRoomTable
{
    public class StaffRoomTrashCan : MonoBehaviour, IInitializable<CleanStaffRoomTable>, IPointerEnterHandler, IPointerExitHandler
    {
        public CleanStaffRoomTable _cleanStaffRoomTable;

        public void Init(CleanStaffRoomTable cleanStaffRoomTable)
        {
            _cleanStaffRoomTable = cleanStaffRoomTable;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _cleanStaffRoomTable.SetIsOnTrashCan(true);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _cleanStaffRoomTable.SetIsOnTrashCan(false);
        }
    }
}
