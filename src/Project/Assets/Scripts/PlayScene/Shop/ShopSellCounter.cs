/*
 * Sell-side counter. After the base setup it sets the cap to the number of this item held in the
 * box, adds localized labels for the sell price and the sell button, and on each amount change
 * shows the selling unit, the total price, and the state of the buttons and the badge.
 */
using Obmelia.PlayScene.Item;
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Shop
{
    public class ShopSellCounter : ShopCounter
    {
        [Space, SerializeField] public Text _sellPriceNameText;
        [SerializeField] public Text _sellPriceText;

        [Space, SerializeField] public AdvButton _sellButton;
        [SerializeField] public Text _sellText;
        [SerializeField] public AudioClip _sellAudioClip;

        public override void Init(ShopBase shop, ShopTabPage tabPage, int tabID)
        {
            base.Init(shop, tabPage, tabID);

            // Replaces the stock-based cap from base Init with the held count. Unlike the base,
            // this cap has no 99 ceiling.
            _maxAmount = Data.Box.GetItemAmount(_itemID);
        }

        public override void Init(ItemID itemID)
        {
            base.Init(itemID);
        }

        public override async UniTask ApplyLocalizeData()
        {
            await base.ApplyLocalizeData();

            _sellPriceNameText.text = GetString("PlayScene/Shop/SellPriceName");
            _sellText.text = GetString("PlayScene/Shop/SellName");
        }

        public override void UpdateAmount()
        {
            // The selling unit string receives both the chosen amount and the amount currently
            // held, e.g. 3 and 10.
            _itemNameText.text = $"{Data.Item[_itemID].Name} {GetString("PlayScene/Shop/SellingUnit", Amount, Data.Box.GetItemAmount(_itemID))}";
            _sellPriceText.text = GetString("PlayScene/Shop/Price", _price * Amount);

            _minusButton.interactable = Amount > 1;
            _plusButton.interactable = Amount < _maxAmount;

            _badgeImage.enabled = Amount > 1;
        }
    }
}
