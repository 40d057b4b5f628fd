/*
 * List cell for buyable items that shows localized names, price and remaining stock, and toggles a
 * sold-out panel. Every value comes from the owning shop through the tab ID and item ID set in
 * Init, so Init must run before either method here. Refresh returns whether the sold-out state
 * flipped, and the tab page ORs that result across its cells.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Shop
{
    public class ShopBuyListItem : ShopListItem
    {
        [SerializeField] public Text[] _stockNameTexts;
        [SerializeField] public Text[] _stockCountTexts;
        [Space(K.FLCS)]
        [SerializeField] public GameObject _soldOutPanel;
        [SerializeField] public Text _soldOutText;

        //[------------------------]
        //[          Cell          ]
        //[------------------------]
        #region CELL
        public override async UniTask ApplyLocalizeData()
        {
            // The base call waits one frame and fills the item name texts before the prices and
            // stock counts below are written.
            await base.ApplyLocalizeData();
            L.RefreshTexts(_itemNameTexts);
            L.RefreshTexts(_stockNameTexts);
            L.RefreshTexts(_priceTexts, (text) => { text.text = ConvertToShortNumber(_shop.GetPrice(_tabID, ItemID)); });
            L.RefreshTexts(_stockCountTexts, (text) => { text.text = ConvertToShortNumber(_shop.GetStock(_tabID, ItemID)); });
            L.RefreshTexts(_soldOutText);
        }

        public override bool Refresh()
        {
            L.RefreshTexts(_priceTexts, (text) => { text.text = ConvertToShortNumber(_shop.GetPrice(_tabID, ItemID)); });
            L.RefreshTexts(_stockCountTexts, (text) => { text.text = ConvertToShortNumber(_shop.GetStock(_tabID, ItemID)); });

            // The previous state is read from the panel itself, so the panel's starting state in
            // the prefab counts as the first previous value. Example: stock drops from 1 to 0
            // while the panel is inactive, so this returns true; a second call with stock still at
            // 0 returns false.
            var prev_isSoldOut = _soldOutPanel.activeSelf;
            var curr_isSoldOut = _shop.GetStock(_tabID, ItemID) <= 0;
            _soldOutPanel.SetActive(curr_isSoldOut);
            return prev_isSoldOut != curr_isSoldOut;
        }
        #endregion CELL
    }
}
