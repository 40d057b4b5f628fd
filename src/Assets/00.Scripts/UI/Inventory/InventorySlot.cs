using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public class InventorySlot : AdvButton, IInitializable<ItemID>
    {
        [UnityEngine.SerializeField]
        public UnityEngine.UI.Image _emptyImage;
        [UnityEngine.SerializeField]
        public UnityEngine.UI.Image _selectImage;

        [UnityEngine.Space]
        [UnityEngine.SerializeField]
        public UnityEngine.UI.Image _badgeImage;
        [UnityEngine.SerializeField]
        public UnityEngine.UI.Image _image;
        [UnityEngine.SerializeField]
        public UnityEngine.UI.Text _amountText;

        public ItemID _itemID;

        public ItemID ItemID
        {
            get
            {
                return default;
            }
            set
            {
            }
        }
        
        public void Init(ItemID itemID)
        {
        }
        
        public void SetBadge(bool isActive)
        {
        }
        
        public void Select()
        {
        }
        
        public void Unselect()
        {
        }
        
        public InventorySlot()
        {
        }
    }
}
