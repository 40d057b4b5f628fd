/*
 * Puts the warehouse mini game back at its start and hands a released piece to the game's logic.
 * ResetForPlay rebuilds each piece, and OnPointerUp reacts only for the piece the game holds as
 * dragged.
 */
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.CleanWarehouse
{
    public partial class CleanWarehouse
    {
        /// <summary>
        /// The cast gives null when the object has no RectTransform.
        /// </summary>
        public RectTransform RectTransform => transform as RectTransform;

        // Every piece lies out again, none in the box
        public override void ResetForPlay()
        {
            foreach (var trash in _trashes.Values)
            {
                IsInBoxes[trash.ID] = false;
                trash.RectTransform.SetParent(_boxInsideRectTransform);
                trash.RectTransform.localScale = Vector3.one;
                trash.SetActiveDragPoint(false);
            }
            // Both are cleared so that no piece counts as held or over the box when the next round
            // begins.
            _draggingWarehouseTrash = null;
            _isOnBox = false;
        }
    }

    // Releasing a grabbed piece over the box puts it in
    public partial class WarehouseTrash : UnityEngine.EventSystems.IPointerUpHandler
    {
        public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (_cleanWarehouse._draggingWarehouseTrash != this) return;
            _cleanWarehouse.MiniGameLogic();
        }
    }
}
