/*
 * A button that remembers which item it stands for and shows or hides a selection image;
 * GiftSlotLine calls Select and Unselect to keep a single slot highlighted.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class GiftSlot : AdvButton, IInitializable<ItemID>
    {
        [SerializeField] public Image _selectImage;
        [SerializeField] public Image _disableImage;

        [Space] 
        [SerializeField] public Image _image;
        [SerializeField] public Text _amountText;

        public ItemID _itemID;

        public ItemID ItemID
        {
            get => _itemID;
            set => _itemID = value;
        }

        public void Init(ItemID itemID)
        {
            ItemID = itemID;
        }
        public void Select()
        {
            _selectImage.enabled = true;
        }
        public void Unselect()
        {
            _selectImage.enabled = false;
        }
    }
}
