/*
 * Convenience store shop that builds each tab's item list from the shop table. Its Buy tab merges
 * base items with items for unlocked card names, drops owned items and keeps one entry per item.
 * Observers refresh interactability and stock while the shop is active, and update the gold text
 * while it is inactive. Static helpers pick debt, repayment and pre-boss entries from the table's
 * third tab according to play-log progress. Purchases on tabs other than Buy raise the fish count
 * for fish items.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.Linq;
using UnityEngine.UI;
using UnityEngine;

namespace Obmelia.PlayScene.Shop.ConvenienceStore
{
    public partial class ConvenienceStoreShop : ShopBase
    {
        /// <summary>
        /// Always shows the Buy tab context's own money; written by Show, an observer and
        /// OnCostAmountModified.
        /// </summary>
        [SerializeField]
        public Text _goldText;

        /// <summary>
        /// Refilled by Init. GetTabItems uses the indexer, so a tab not filled there throws
        /// KeyNotFoundException.
        /// </summary>
        public Dictionary<TabID, ItemID[]> _tabItems = new Dictionary<TabID, ItemID[]>();
        
        public List<ShopItemData> _baseBuyTabShopItems;

        /// <summary>
        /// Rebuilt on each access, with base items ahead of card items. Because DistinctBy keeps
        /// the first occurrence, a base entry wins over a card entry for the same item.
        /// </summary>
        public List<ShopItemData> BuyTabShopItems
        {
            get
            {
                var result = new List<ShopItemData>();
                result.AddRange(_baseBuyTabShopItems);
                // Card IDs are filtered by key, and the matching entry is then found by the
                // cardNameID stored in each value.
                result.AddRange(PlayLogData.SubscribedData._unlockCardNameIds
                    .Where(cardNameID => GameDefine.CardTradeTable.ContainsKey(cardNameID))
                    .Select(cardNameID =>
                    {
                        var cardName = GameDefine.CardTradeTable.First(data => data.Value.cardNameID == cardNameID);
                        // Takes the first character of the rank, uppercased: S gives 150, A gives
                        // 110, B gives 80, anything else or a null rank gives 40. For example,
                        // "a+" gives 110.
                        var daijo = string.Equals(cardName.Value.cardRank?[..1]?.ToUpper(), "S") ? 150 : string.Equals(cardName.Value.cardRank?[..1]?.ToUpper(), "A") ? 110 : string.Equals(cardName.Value.cardRank?[..1]?.ToUpper(), "B") ? 80 : 40;
                        return new ShopItemData(cardName.Value.itemID, cardName.Value.itemID, 1, COMMON_Define.GetPrice(cardName.Value.itemID), daijo);
                    }));
                
                result = result.Where(data => PlayLogData.ItemsContains(data.item) == false).ToList();
                result = result.DistinctBy(data => data.item).ToList();
                
                return result;
            }
        }

        /// <summary>
        /// SetupItems runs before any tab is read. For the Buy tab, ResetSellList first writes the
        /// merged list back into the table, and then the tab's items are recomputed through
        /// BuyTabShopItems.
        /// </summary>
        public override void Init(ShopID shopID)
        {
            base.Init(shopID);
            _tabItems.Clear();

            PlayLogData.SetupItems();
            
            foreach (var tabData in GameDefine.ShopAdmTable[shopID])
            {
                if (tabData.TabID != TabID.Buy)
                {
                    _tabItems[tabData.TabID] = tabData.ShopItems.Select(data => data.item).ToArray();
                    continue;
                }

                ResetSellList();
                _tabItems[tabData.TabID] = BuyTabShopItems.Select(data => data.item).ToArray();
            }
        }

        /// <summary>
        /// Same merge as BuyTabShopItems, but cards are matched by value with Any. The result
        /// always goes into the Convenience table at index (int)TabID.Buy, so that tab's list
        /// position must equal the enum value.
        /// </summary>
        public void ResetSellList()
        {
            var allData = new List<ShopItemData>();
            
            allData.AddRange(_baseBuyTabShopItems); 
            allData.AddRange(PlayLogData.SubscribedData._unlockCardNameIds
                .Where(cardNameID => GameDefine.CardTradeTable.Any(data => data.Value.cardNameID == cardNameID))
                .Select(cardNameID =>
                {
                    var cardName = GameDefine.CardTradeTable.First(data => data.Value.cardNameID == cardNameID);
                    var daijo = string.Equals(cardName.Value.cardRank?[..1]?.ToUpper(), "S") ? 150 : string.Equals(cardName.Value.cardRank?[..1]?.ToUpper(), "A") ? 110 : string.Equals(cardName.Value.cardRank?[..1]?.ToUpper(), "B") ? 80 : 40;
                    return new ShopItemData(cardName.Value.itemID, cardName.Value.itemID, 1, COMMON_Define.GetPrice(cardName.Value.itemID), daijo);
                }));
            allData = allData.Where(data => PlayLogData.ItemsContains(data.item) == false).ToList();
            allData = allData.DistinctBy(data => data.item).ToList();

            GameDefine.ShopAdmTable[ShopID.Convenience][(int)TabID.Buy].ShopItems = allData;
        }

        public override void SubscribeObserver()
        {
            base.SubscribeObserver();

            // Both subscriptions fire only while active and are tied to _viewCTS, which is set to
            // cancel when this object is destroyed.
            MainGoldModel.Where(amount => IsActivate).Subscribe(_ => UpdateInteractable()).AddTo(_viewCTS.Token);
            StockChangedModel.Where(_ => IsActivate).Subscribe(_ => ResetSubscribe()).AddTo(_viewCTS.Token);
            
            // While inactive, a gold change only refreshes the displayed money.
            MainGoldModel.Where(_ => IsActivate == false).Subscribe(_ => _goldText.text = _tabContext[TabID.Buy].GetOwnMoney().ToString()).AddTo(_viewCTS.Token);
            _viewCTS.RegisterRaiseCancelOnDestroy(this);
        }

        public override string GetTabName(int tabID)
        {
            // Gives the enum name; a value with no name comes back as its number.
            return ((TabID)tabID).ToString();
        }

        public override ItemID[] GetTabItems(int tabID)
        {
            return _tabItems[(TabID)tabID];
        }
        
        public override int GetPrice(int tabID, ItemID itemID)
        {
            return _tabContext[(TabID)tabID]._table[itemID]._price;
        }
        
        public override int GetStock(int tabID, ItemID itemID)
        {
            return _tabContext[(TabID)tabID]._table[itemID]._stock;
        }
        
        public override bool BuyItem(int tabID, ItemID itemID, int amount)
        {
            // The base purchase runs first; Buy-tab purchases and failed purchases return its
            // result unchanged.
            var result = base.BuyItem(tabID, itemID, amount);

            if ((TabID)tabID == TabID.Buy || result == false)
                return result;
            
            // The cast uses the item's numeric value as the fish key. The entry is created at 0 if
            // missing, then raised by 1 per call.
            if (CommonItemSystem.IsFish(GameDefine.ItemTable[itemID].itemCategoryID))
            {
                if (PlayLogData.FishData.ContainsKey((FishID)itemID) == false)
                    PlayLogData.FishData[(FishID)itemID] = 0;
                PlayLogData.FishData[(FishID)itemID] += 1;
            }

            return result;
        }

        public override void Show()
        {
            var ctx = _tabContext[TabID.Buy];
                
            _goldText.text = ctx.GetOwnMoney().ToString();
        }

        /// <summary>
        /// Reads the table's third tab: entry 1 once boss data exists or AsamiDojo_PreTalk is
        /// cleared, otherwise entry 0.
        /// </summary>
        public static ShopItemData GetDebtItem()
        {
            if (PlayLog._HasBossData)
            {
                return GameDefine.ShopAdmTable[ShopID.Convenience][2].ShopItems[1];
            }
            if (PlayLog.MissionClear(MissionID.AsamiDojo_PreTalk))
            {
                return GameDefine.ShopAdmTable[ShopID.Convenience][2].ShopItems[1];
            }
            return GameDefine.ShopAdmTable[ShopID.Convenience][2].ShopItems[0];
        }

        /// <summary>
        /// Same selection as GetDebtItem.
        /// </summary>
        public static ShopItemData GetRepaymentItem()
        {
            if (PlayLog._HasBossData)
            {
                return GameDefine.ShopAdmTable[ShopID.Convenience][2].ShopItems[1];
            }
            if (PlayLog.MissionClear(MissionID.AsamiDojo_PreTalk))
            {
                return GameDefine.ShopAdmTable[ShopID.Convenience][2].ShopItems[1];
            }
            return GameDefine.ShopAdmTable[ShopID.Convenience][2].ShopItems[0];
        }

        /// <summary>
        /// Returns entry 2 only before boss data exists, and null afterwards, so callers must
        /// handle null.
        /// </summary>
        public static ShopItemData GetPreBossItem()
        {
            if (PlayLog._HasBossData == false)
            {
                return GameDefine.ShopAdmTable[ShopID.Convenience][2].ShopItems[2];
            }
            return null;
        }

        public void OnCostAmountModified(CostAmountModifyData data)
        {
            // Changes for any other owner are ignored.
            if (OwnerID != data.ChangeCostAmountOwnerID)
                return;
            
            _goldText.text = _tabContext[TabID.Buy].GetOwnMoney().ToString();
        }
    }
}
