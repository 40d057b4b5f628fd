/*
 * Holds the convenience store's stock tables and the helpers its screen uses.
 * GameDefine.ShopAdmTable is the live stock source. The tab dictionaries are rebuilt on every
 * access, but the ShopItemData objects inside them are shared. So a stock cut made by OnTraded
 * stays in the table until GameDefine.Reset builds fresh lists. ShopStream chains its Where
 * filters back to a root stream, which carries every subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Obmelia.PlayScene.Item;
using UnityEngine;

namespace Obmelia.PlayScene.Shop.ConvenienceStore
{
    public partial class ConvenienceStoreShop
    {
        // Money lent by the store (Asami's borrowing mission), paid back at the story tab
        public int _cashOnDeliveryAmount;
        public int OwnerID;
        public readonly CancellationTokenSource _viewCTS = new();
        public readonly ShopStream<int> MainGoldModel = new();
        public readonly ShopStream<ItemID> StockChangedModel = new();

        public bool IsActivate => _shopUI != null && _shopUI.gameObject.activeInHierarchy;

        /// <summary>
        /// This is rebuilt from ShopAdmTable on every access, so each lookup pays for a full
        /// rebuild. Two tabs with the same TabID would make ToDictionary throw.
        /// </summary>
        public Dictionary<TabID, TabContext> _tabContext =>
            GameDefine.ShopAdmTable[ShopID.Convenience].ToDictionary(tab => tab.TabID, tab => new TabContext(tab));

        public class TabContext
        {
            public readonly GameDefine.ShopTabData Tab;
            public TabContext(GameDefine.ShopTabData tab) => Tab = tab;
            /// <summary>
            /// Keyed by item and rebuilt on each access. The values are the table's own
            /// ShopItemData objects, so changes to them persist. An item listed twice in one tab
            /// throws.
            /// </summary>
            public Dictionary<ItemID, ShopItemData> _table => Tab.ShopItems.ToDictionary(data => data.item);
            public int GetOwnMoney() => Data.Gold;
        }

        // A bought item leaves the stock
        public override void OnTraded(int tabID, ItemID itemID, int amount)
        {
            // An item not sold in that tab is ignored. A tab ID missing from the table throws
            // KeyNotFoundException from the indexer.
            if (!_tabContext[(TabID)tabID]._table.TryGetValue(itemID, out var data)) return;
            // Stock never goes below zero: stock 2 with amount 5 leaves 0. Listeners are told
            // after the change.
            data.Stock = Math.Max(0, data.Stock - amount);
            StockChangedModel.Publish(itemID);
        }

        // Items the player cannot afford are greyed out
        public void UpdateInteractable()
        {
            // An item is clickable only if stock is left and its price is within the gold held.
            // With 400 gold, a Tomato priced 500 is greyed even while in stock.
            foreach (var page in _shopUI._tabPages)
                foreach (var item in page.ActiveListItems)
                    item.Interactable = GetStock(page._tabID, item.ItemID) > 0 && GetPrice(page._tabID, item.ItemID) <= Data.Gold;
        }

        public void ResetSubscribe()
        {
            // Pages are redrawn first so the interactable pass covers the newly listed items.
            foreach (var page in _shopUI._tabPages) page.Refresh();
            UpdateInteractable();
        }
    }

    public partial class ShopItemData
    {
        /// <summary>
        /// The stored stock is stock times amount: stock 3 with amount 4 becomes 12, at the given
        /// price.
        /// </summary>
        public ShopItemData(ItemID itemID, ItemID item, int amount, int price, int stock) : this(item, price, stock * amount) { }

        public ItemID item => ItemID;
        public int _price => Price;
        public int _stock => Stock;
    }

    // The store's tabs and goods: Buy (daily goods), Gift, Story (debt note, repayment, the item before the boss)
    public static class GameDefine
    {
        public class ShopTabData
        {
            public TabID TabID;
            public List<ShopItemData> ShopItems;
        }

        public class CardTradeData
        {
            public int cardNameID;
            public string cardRank;
            public ItemID itemID;
        }

        public class ItemTableData
        {
            public ItemType itemCategoryID;
        }

        public class ItemTableView
        {
            public ItemTableData this[ItemID id] => new() { itemCategoryID = ItemManager.Instance.Type(id) };
        }

        /// <summary>
        /// Each entry is item, price, stock. Every call makes a new list, so each Create gets its
        /// own stock objects.
        /// </summary>
        public static List<ShopItemData> BaseBuyItems() => new()
        {
            new(ItemID.Rice, 50, 99), new(ItemID.Salt, 30, 99), new(ItemID.SoySauce, 40, 99), new(ItemID.CookingOil, 80, 99),
            new(ItemID.Daikon, 100, 20), new(ItemID.EggPlant, 100, 20), new(ItemID.Tomato, 500, 20), new(ItemID.Zucchini, 500, 20),
            new(ItemID.StaminaX, 300, 10), new(ItemID.StaminaY, 700, 5), new(ItemID.Detector, 200, 5),
            new(ItemID.ClamChowderRecipe, 1000, 1), new(ItemID.FriedFishRecipe, 1000, 1), new(ItemID.MackerelRiceRecipe, 1000, 1),
            new(ItemID.RatatouilleRecipe, 1000, 1), new(ItemID.SquidPorridgeRecipe, 1000, 1), new(ItemID.SteamedRockfishRecipe, 1000, 1),
        };

        /// <summary>
        /// Built once when the class is first used. Reset swaps in a new table, so a TabContext
        /// made earlier still points at the old items.
        /// </summary>
        public static Dictionary<ShopID, List<ShopTabData>> ShopAdmTable { get; private set; } = Create();

        // Trading cards for goods: no card exists in this game
        public static readonly Dictionary<int, CardTradeData> CardTradeTable = new();
        public static readonly ItemTableView ItemTable = new();

        // A new play starts with full stocks
        public static void Reset() => ShopAdmTable = Create();

        static Dictionary<ShopID, List<ShopTabData>> Create() => new()
        {
            {
                ShopID.Convenience, new List<ShopTabData>
                {
                    new() { TabID = TabID.Buy, ShopItems = BaseBuyItems() },
                    new() { TabID = TabID.Gift, ShopItems = new() { new(ItemID.TeddyBear, 350, 5), new(ItemID.Necklace, 500000, 1) } },
                    new() { TabID = TabID.Story, ShopItems = new() { new(ItemID.SpecialCoin, 3000, 1), new(ItemID.RedOrb, 5000, 1), new(ItemID.SpecialWoodPiece, 10000, 1) } },
                }
            },
        };
    }

    public static class COMMON_Define
    {
        public static int GetPrice(ItemID itemID) => ItemManager.Instance.Price(itemID);
    }

    public static class CommonItemSystem
    {
        public static bool IsFish(ItemType type) => type == ItemType.Fish;
    }

    // What the store remembers of the player: unique goods already owned, fish bought, unlocked cards
    public static class PlayLogData
    {
        public class Subscribed
        {
            public readonly List<int> _unlockCardNameIds = new();
        }

        public static readonly Subscribed SubscribedData = new();
        public static readonly Dictionary<FishID, int> FishData = new();
        public static readonly HashSet<ItemID> _ownedItems = new();

        // Key and quest items are sold once
        public static void SetupItems()
        {
            // The set is cleared first so an item no longer held drops out.
            _ownedItems.Clear();
            // Only items with a positive count whose type is KeyItem or QuestItem are added.
            foreach (var pair in ItemManager.Instance._concreteItems)
                if (pair.Value.HaveCount > 0 && pair.Value.ItemType is ItemType.KeyItem or ItemType.QuestItem) _ownedItems.Add(pair.Key);
        }

        public static bool ItemsContains(ItemID itemID) => _ownedItems.Contains(itemID);
    }

    // A value stream the store watches: Where filters, Subscribe listens, AddTo ends the listening with a token
    public class ShopStream<T>
    {
        public event Action<T> Published;
        public readonly ShopStream<T> _source;
        public readonly Func<T, bool> _filter;

        public ShopStream() { }
        ShopStream(ShopStream<T> source, Func<T, bool> filter) { _source = source; _filter = filter; }

        public void Publish(T value) => Published?.Invoke(value);
        /// <summary>
        /// Filters add up along the chain: Where(x =&gt; x &gt; 0).Where(x =&gt; x &lt; 100) passes
        /// 50 but not 150 or 0.
        /// </summary>
        public ShopStream<T> Where(Func<T, bool> filter) => new(this, filter);

        public Subscription Subscribe(Action<T> action)
        {
            var root = this;
            var filters = new List<Func<T, bool>>();
            // Walks up to the root, collecting each level's filter, and attaches the handler to
            // the root's event. Values must be published on the root to reach it.
            while (root._source != null) { filters.Add(root._filter); root = root._source; }
            Action<T> handler = value => { if (filters.All(f => f(value))) action(value); };
            root.Published += handler;
            return new Subscription(() => root.Published -= handler);
        }
    }

    public class Subscription : IDisposable
    {
        Action _dispose;
        public Subscription(Action dispose) => _dispose = dispose;
        /// <summary>
        /// Clearing the action makes a second Dispose do nothing.
        /// </summary>
        public void Dispose() { _dispose?.Invoke(); _dispose = null; }
        /// <summary>
        /// If the token is already cancelled, Register runs Dispose at once, so listening ends
        /// immediately.
        /// </summary>
        public void AddTo(CancellationToken token) => token.Register(Dispose);
    }

    public static class ShopCancellationExtensions
    {
        /// <summary>
        /// Cancels the source when the owner is destroyed, which ends any listeners registered on
        /// its token.
        /// </summary>
        public static void RegisterRaiseCancelOnDestroy(this CancellationTokenSource cts, MonoBehaviour owner) => owner.destroyCancellationToken.Register(cts.Cancel);
    }
}
