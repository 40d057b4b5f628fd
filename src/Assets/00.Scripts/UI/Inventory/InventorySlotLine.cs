using System.Collections.Generic;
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

        public void Init(Inventory inventory, List<ItemID> itemIDs)
        {
        }
    }
}
