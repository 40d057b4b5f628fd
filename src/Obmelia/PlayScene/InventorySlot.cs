/*
 * Draws one cell of the inventory grid. An ID equal to ItemID.None gives the empty look: no icon,
 * blank count and no clicks. Any other ID shows its icon and held count. The selection mark and
 * the new-item badge are set apart from Init; Init always clears the selection but leaves the
 * badge to its caller.
 */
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
            get => _itemID;
            set => _itemID = value;
        }
        
        public void Init(ItemID itemID)
        {
            ItemID = itemID;
            var empty = itemID == ItemID.None;
            _emptyImage.gameObject.SetActive(empty);
            _image.gameObject.SetActive(!empty);
            // The count is read once, here, so it stays as shown until the slot is initialized
            // again.
            _amountText.text = empty ? "" : ItemManager.Instance._concreteItems[itemID].HaveCount.ToString();
            if (!empty) _image.sprite = ItemManager.Instance.Icon(itemID);
            Interactable = !empty;
            Unselect();
        }
        
        public void SetBadge(bool isActive)
        {
            _badgeImage.gameObject.SetActive(isActive);
        }
        
        public void Select()
        {
            _selectImage.gameObject.SetActive(true);
        }
        
        public void Unselect()
        {
            _selectImage.gameObject.SetActive(false);
        }
        
        public InventorySlot()
        {
        }
    }
}
