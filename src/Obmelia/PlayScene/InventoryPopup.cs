/*
 * Shows the name, icon and description of one item next to the inventory grid, with a use button.
 * Init(Inventory) runs once from Inventory.Init to link back and wire the button; Init(ItemID)
 * runs each time a slot is picked. A successful use redraws the grid, then either redraws the
 * popup with the new count or closes it once none are left.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public class InventoryPopup : ClosableUI, IInitializable<Inventory>, IInitializable<ItemID>
    {
        [SerializeField]
        public CanvasGroup _canvasGroup;

        [Space]
        [SerializeField]
        public RectTransform _contentTransform;
        [SerializeField]
        public UnityEngine.UI.Text _nameText;
        [SerializeField]
        public UnityEngine.UI.Image _iconImage;
        [SerializeField]
        public UnityEngine.UI.Text _descriptionText;
        [SerializeField]
        public UnityEngine.UI.Button _useButton;
        [SerializeField]
        public UnityEngine.UI.Text _useButtonText;

        [Space]
        [SerializeField]
        public Vector2 _offset;

        public Inventory _inventory;

        public ItemID _itemID;

        public void Init(Inventory inventory)
        {
            _inventory = inventory;
            // Adds a new listener on each call, so this overload must be called only once, or one
            // click would use the item several times.
            _useButton.onClick.AddListener(OnUseButtonClick);
        }
        
        // Name, icon and description of the item; the use button only for usable items
        public void Init(ItemID itemID)
        {
            _itemID = itemID;
            var items = ItemManager.Instance;
            _nameText.text = items.Name(itemID);
            _descriptionText.text = items.Description(itemID);
            _iconImage.sprite = items.Icon(itemID);
            _useButton.gameObject.SetActive(items.IsUseItem(itemID));
            _useButtonText.text = LocalizeManager.LocalizeText("INVENTORY_USE");
            _canvasGroup.alpha = 1f;
        }

        // An item uses itself up (IUseItem.Use): the slots show the amounts left
        public void OnUseButtonClick()
        {
            // When ItemManager reports that the item could not be used, nothing is redrawn.
            if (!ItemManager.Instance.Use(_itemID)) return;
            _inventory.Refresh();
            // At zero the item drops out of the grid, since Refresh lists only counts above 0, so
            // the popup closes; otherwise it is refilled to show the new state.
            if (ItemManager.Instance._concreteItems[_itemID].HaveCount <= 0) _inventory.HidePopup();
            else Init(_itemID);
        }
        
        public override void OnCloseRequest()
        {
            // Closing goes through Inventory so the slot's selection mark is cleared along with
            // the popup.
            _inventory.HidePopup();
        }
        
        public InventoryPopup()
        {
        }
    }
}
