/*
 * The trash can reports hover to CleanTable, but only while a trash drag is active.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MiniGame.CleanTable
{
    public partial class TrashCan : MonoBehaviour, IInitializable<CleanTable>, IPointerEnterHandler, IPointerExitHandler
    {
        public CleanTable _cleanTable;
        
        public void Init(CleanTable cleanTable)
        {
            _cleanTable = cleanTable;
        }
        
        public void OnPointerEnter(PointerEventData eventData)
        {
            // Hovering without a dragged trash neither opens nor closes the lid.
            if (_cleanTable._draggingTrash != null)
            {
               _cleanTable.SetIsOnTrashCan(true);
            }
        }
        
        public void OnPointerExit(PointerEventData eventData)
        {
            if (_cleanTable._draggingTrash != null)
            {
                _cleanTable.SetIsOnTrashCan(false);
            }
        }
    }
}
