/*
 * Base for a counter panel where the player picks how many of one item to trade. It can be set up
 * from a shop tab page, which takes the item, price and stock cap from the shop, or from a bare
 * item ID, which takes the catalogue price and a fixed cap of 99. Both setups wire the slider and
 * the minus and plus buttons to the same handlers. The amount lives only in the slider: writing
 * Amount moves the slider and then calls the subclass's UpdateAmount to refresh the display.
 * ApplyLocalizeData loads the item's localized description, name and icon.
 */
using Obmelia.PlayScene.Item;
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Shop
{
    public abstract partial class ShopCounter : MonoBehaviour, IInitializable<ShopBase, ShopTabPage, int>, IInitializable<ItemID>, ILocalizable
    {
        [SerializeField] public Text _itemNameText;
        [SerializeField] public Image _itemImage;
        [SerializeField] public Image _badgeImage;
        [SerializeField] public Text _itemDescriptionText;

        [Space, SerializeField] public Button _minusButton;
        [SerializeField] public Text _currentAmountText;
        [SerializeField] public Slider _amountSlider;
        [SerializeField] public Text _maxAmountText;
        [SerializeField] public Button _plusButton;

        public ShopBase _shop;
        public int _tabID;
        public ItemID _itemID;
        public int _price;
        public int _maxAmount;

        /// <summary>
        /// Reads truncate the slider's float to an int. Writes go to the slider first, so
        /// UpdateAmount always sees the new value.
        /// </summary>
        public int Amount
        {
            get => (int)_amountSlider.value;
            set
            {
                _amountSlider.value = value;
                UpdateAmount();
            }
        }

        public virtual void Init(ShopBase shop, ShopTabPage tabPage, int tabID)
        {
            _shop = shop;
            _tabID = tabID;
            // A tab page holds 27 items, so page 2, slot 4 selects entry 2*27+4 = 58 of the tab's
            // item list.
            _itemID = shop.GetTabItems(tabID)[tabPage._currentPage * 27 + tabPage._slotIndex];
            _price = shop.GetPrice(tabID, _itemID);
            // With the default unlimited stock of int.MaxValue this gives 99. A stock of 5 gives
            // 5.
            _maxAmount = Mathf.Min(shop.GetStock(tabID, _itemID), 99);

            // Clearing before adding keeps repeated Init calls on the same counter from stacking
            // duplicate handlers.
            _amountSlider.onValueChanged.RemoveAllListeners();
            _amountSlider.onValueChanged.AddListener(OnChangeAmountSlider);

            _minusButton.onClick.RemoveAllListeners();
            _minusButton.onClick.AddListener(OnClickMinusButton);

            _plusButton.onClick.RemoveAllListeners();
            _plusButton.onClick.AddListener(OnClickPlusButton);
        }

        /// <summary>
        /// Sets only the item, price and cap; _shop and _tabID keep whatever values they already
        /// held.
        /// </summary>
        public virtual void Init(ItemID itemID)
        {
            _itemID = itemID;
            _price = Data.Item[itemID].Price;
            _maxAmount = 99;
            _amountSlider.onValueChanged.RemoveAllListeners();
            _amountSlider.onValueChanged.AddListener(OnChangeAmountSlider);

            _minusButton.onClick.RemoveAllListeners();
            _minusButton.onClick.AddListener(OnClickMinusButton);

            _plusButton.onClick.RemoveAllListeners();
            _plusButton.onClick.AddListener(OnClickPlusButton);
        }

        public virtual async UniTask ApplyLocalizeData()
        {
            var holder = new LocalHolder(this);
            _itemDescriptionText.text = await Data.Item[_itemID].GetDescriptionAsync(holder);
            _itemNameText.text = await Data.Item[_itemID].GetNameAsync(holder);

            var iconHolder = new SingleFileLocalHolder<UnityEngine.Sprite>(this);
            _itemImage.sprite = await Data.Item[_itemID].GetIconAsync(iconHolder);

            _itemNameText.SetFont();
            _itemDescriptionText.SetFont();
        }

        public void ChangeAmount(int delta)
        {
            // Clamped to 0.._maxAmount: at 99 with a cap of 99, plus leaves it at 99, and at 0,
            // minus leaves it at 0.
            Amount = Mathf.Clamp(Amount + delta, 0, _maxAmount);
        }

        public void OnClickMinusButton()
        {
            ChangeAmount(-1);
        }

        public void OnChangeAmountSlider(float a)
        {
            Amount = (int)a;
        }

        public void OnClickPlusButton()
        {
            ChangeAmount(1);
        }

        public abstract void UpdateAmount();
    }
}
