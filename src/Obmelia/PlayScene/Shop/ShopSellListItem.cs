/*
 * List cell for items the player can sell. Besides the base name, it shows the shop price and how
 * many of the item the player holds.
 */
using Cysharp.Threading.Tasks;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Shop
{
    public class ShopSellListItem : ShopListItem
    {
        [SerializeField] public Text[] _iHaveNameTexts;
        [SerializeField] public Text[] _iHaveTexts;

        //[------------------------]
        //[          Cell          ]
        //[------------------------]
        #region CELL
        public override async UniTask ApplyLocalizeData()
        {
            await base.ApplyLocalizeData();
            L.RefreshTexts(_itemNameTexts);
            L.RefreshTexts(_iHaveNameTexts);
            L.RefreshTexts(_priceTexts, (text) => { text.text = ConvertToShortNumber(_shop.GetPrice(_tabID, ItemID)); });

            // The held count is read once, so every owned-count text shows the same value.
            var iHave = J.Item.GetCount(ItemID);
            L.RefreshTexts(_iHaveTexts, (text) => { text.text = ConvertToShortNumber(iHave); });
        }

        public override bool Refresh()
        {
            L.RefreshTexts(_priceTexts, (text) => { text.text = ConvertToShortNumber(_shop.GetPrice(_tabID, ItemID)); });

            var iHave = J.Item.GetCount(ItemID);
            L.RefreshTexts(_iHaveTexts, (text) => { text.text = ConvertToShortNumber(iHave); });
            // Sell cells have no sold-out panel, so they never report a state change to the page.
            return false;
        }
        #endregion CELL
    }
}
