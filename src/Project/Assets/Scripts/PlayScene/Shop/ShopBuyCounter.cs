/*
 * Buy-side counter. After the base setup it fixes the cap at 99, adds localized labels for the buy
 * price and the buy button, and on each amount change shows the item name with the buying unit,
 * the total price, and the state of the buttons and the badge.
 */
using Obmelia.PlayScene.Item;
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Shop
{
    public class ShopBuyCounter : ShopCounter
    {
        [Space, SerializeField] public Text _buyPriceNameText;
        [SerializeField] public Text _buyPriceText;

        [Space, SerializeField] public AdvButton _buyButton;
        [SerializeField] public Text _buyText;
        [SerializeField] public AudioClip _buyAudioClip;

        public override void Init(ShopBase shop, ShopTabPage tabPage, int tabID)
        {
            base.Init(shop, tabPage, tabID);

            // Replaces the stock-based cap set in base Init, so the buy quantity here tops out at
            // 99 whatever the shop's stock.
            _maxAmount = 99;
        }

        public override void Init(ItemID itemID)
        {
            base.Init(itemID);
        }

        public override async UniTask ApplyLocalizeData()
        {
            await base.ApplyLocalizeData();

            _buyPriceNameText.text = GetString("PlayScene/Shop/BuyPriceName");
            _buyText.text = GetString("PlayScene/Shop/BuyName");
        }

        public override void UpdateAmount()
        {
            _itemNameText.text = $"{Data.Item[_itemID].Name} {GetString("PlayScene/Shop/BuyingUnit", Amount)}";
            // Total is unit price times amount, e.g. 40 × 3 = 120.
            _buyPriceText.text = GetString("PlayScene/Shop/Price", _price * Amount);

            // Minus is disabled at amount 1, plus at the cap, and the badge shows only for more
            // than one item.
            _minusButton.interactable = Amount > 1;
            _plusButton.interactable = Amount < _maxAmount;

            _badgeImage.enabled = Amount > 1;
        }
    }
}
