/*
 * Draws one row of inventory slots from a slice of item IDs. SlotCount is the row width that
 * Inventory.Refresh uses to cut its item list into slices.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public class InventorySlotLine : MonoBehaviour, IInitializable<Inventory, List<ItemID>>
    {
        [SerializeField]
        public CanvasGroup CanvasGroup;
        [SerializeField]
        public InventorySlot[] _slots;

        public int SlotCount => _slots.Length;

        // Fills the slots in order; slots past the items stay empty
        public void Init(Inventory inventory, List<ItemID> itemIDs)
        {
            for (var i = 0; i < _slots.Length; i++)
            {
                var slot = _slots[i];
                slot.Init(i < itemIDs.Count ? itemIDs[i] : ItemID.None);
                // Only filled slots whose ID is still in the inventory's new-item list get a
                // badge.
                slot.SetBadge(i < itemIDs.Count && inventory.NewGetItemIDs.Contains(itemIDs[i]));
                // Pooled lines are initialized again on every Refresh, so old handlers are removed
                // first; otherwise one click would open the popup several times. Since slot is
                // declared inside the loop, each handler captures its own slot.
                slot.OnClick.RemoveAllListeners();
                slot.OnClick.AddListener(() => inventory.ShowPopup(slot));
            }
        }
    }
}
