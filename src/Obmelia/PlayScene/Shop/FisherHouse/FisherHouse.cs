/*
 * Shop variant that reads tab names, tab item lists and prices from lookup tables and shows a gold
 * readout in a text field. Stock is a fixed large positive value for every item, so buy cells
 * under this shop never pass the sold-out check of zero or below. The gold text is filled from the
 * current fund amount when the shop is shown. UpdateGoldText can rewrite it from a modify-data
 * payload.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Shop.FisherHouse
{
    public partial class FisherHouse : ShopBase
    {
        [SerializeField] public Text _goldText;
        /// <summary>
        /// Keyed by tab. GetTabItems indexes it directly, so a tab with no entry throws
        /// KeyNotFoundException.
        /// </summary>
        public Dictionary<TabID, ItemID[]> _tabItems;

        public override void SubscribeObserver()
        {
            var updatePeriod = (int)CurrencyModifyReason.Fund_Shop_UpdateText_100;
            // One observation instance is built here and added to both observer lists below.
            var custom = new OBSERVATION { Category = OBSERVE_ACTION.GOLD, Action = CustomAction.UpdateText, Period = updatePeriod };
            var modifyCostAmountOBSERVATION_OBSERVES = (OBSERVATION)(INT)CurrencyModifyReason.Fund;
            modifyCostAmountOBSERVATION_OBSERVES.Observers.Add(custom);
            var valueTextOBSERVATION_OBSERVES = ((OBSERVATION)(LONG)CurrencyModifyReason.Fund).Observers;
            valueTextOBSERVATION_OBSERVES.Add(custom);
        }

        public override string GetTabName(int tabID) => L.SHOP.GET.FisherHouse[(TabID)tabID].NameKR;

        public override ItemID[] GetTabItems(int tabID) => _tabItems[(TabID)tabID];

        public override int GetPrice(int tabID, ItemID itemID) => D.ShopItem[tabID, itemID].Price;

        public override int GetStock(int tabID, ItemID itemID) => 2_147_483_627;

        public override void Show()
        {
            _goldText.text = ConvertToShortNumber(J.Fund.GetAmount());
            // The text is set before its parent is activated, so the readout never appears with an
            // old value.
            _goldText.transform.parent.gameObject.SetActive(true);
        }

        public void UpdateGoldText(CostAmountModifyData data)
        {
            _goldText.text = ConvertToShortNumber(data.CostAmount);
        }
    }
}
