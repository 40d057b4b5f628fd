/*
 * Runs the shop window's trading loop. Choosing a list item through RequestBuySell opens that tab
 * page's counter, sets its slider range and wires the page's buy or sell button to Trade. Trade
 * moves the chosen amount, refreshes the visible pages and narrows the counter to what is left.
 * RequestBuySell must run first, because it is what attaches Trade to the button. Static helpers
 * around the shop turn keys into localized text, shorten numbers, read gold and item holdings,
 * price fish with a buff, and create currency observation channels on demand by reason ID.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Buff;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Shop
{
    public enum ShopID { Convenience, FisherHouse }

    public abstract partial class ShopBase
    {
        // The counter of the open tab page: hidden until an item of its list is chosen
        public class CounterSlot
        {
            public ShopCounter Active;

            /// <summary>
            /// Keeps the given counter and hides it. A null counter clears Active and hides
            /// nothing.
            /// </summary>
            public void TakeOut(ShopCounter counter)
            {
                Active = counter;
                if (counter != null) counter.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// One slot per shop. RequestBuySell writes Active directly, so it always names the last
        /// counter opened.
        /// </summary>
        public CounterSlot Counter { get; } = new();

        // Opens the shop window and refreshes its gold text
        public void Open()
        {
            _shopUI.Show();
            Show();
        }
        public virtual string EmptyText => GetString("PlayScene/Shop/Empty");

        /// <summary>
        /// Shared with ShopCounter.GetString: both go through ShopText.Format.
        /// </summary>
        public static string GetString(string key, params object[] args) => ShopText.Format(key, args);
        public static string ConvertToShortNumber(int number) => ShopText.ShortNumber(number);

        // A list item was chosen: its page's counter shows it, from 1 up to what can be bought or sold
        public void RequestBuySell(ShopListItem listItem)
        {
            var page = _shopUI._tabPages[listItem._tabID];
            // Every new choice starts the page from its first page.
            page._currentPage = 0;
            // Position of the item in its tab's item array, or -1 if the tab does not list it.
            page._slotIndex = Array.IndexOf(GetTabItems(listItem._tabID), listItem.ItemID);
            var counter = page._counter;
            Counter.Active = counter;
            counter.gameObject.SetActive(true);
            // The slider below is built from _maxAmount as Init leaves it, so Init has to run
            // first.
            counter.Init(this, page, listItem._tabID);
            // min first to 0, so the range never turns over (min > max) while it is set
            counter._amountSlider.minValue = 0;
            counter._amountSlider.maxValue = counter._maxAmount;
            // With _maxAmount 5 the range is 1 to 5 and Amount starts at 1. With 0 the range
            // collapses to 0 to 0 and Amount is 0.
            counter._amountSlider.minValue = Mathf.Min(1, counter._maxAmount);
            counter._maxAmountText.text = counter._maxAmount.ToString();
            counter.Amount = Mathf.Min(1, counter._maxAmount);
            counter.ApplyLocalizeData().Forget();

            // A counter that is neither a sell counter nor a buy counter fails this cast with
            // InvalidCastException.
            var button = counter is ShopSellCounter sell ? sell._sellButton : ((ShopBuyCounter)counter)._buyButton;
            // Clearing the old listeners keeps earlier choices from stacking extra trades onto one
            // click.
            button.OnClick.RemoveAllListeners();
            button.OnClick.AddListener(() => Trade(counter));
        }

        // Buys or sells the counter's amount; the lists and the gold text follow
        public bool Trade(ShopCounter counter)
        {
            var amount = counter.Amount;
            // An amount of 0 short-circuits, so no buy or sell is tried and Trade returns false.
            var done = amount > 0 && (counter is ShopSellCounter
                ? SellItem(counter._tabID, counter._itemID, amount)
                : BuyItem(counter._tabID, counter._itemID, amount));
            if (!done) return false;

            // The subclass hook runs only after a successful trade, before the sound and the page
            // refresh.
            OnTraded(counter._tabID, counter._itemID, amount);
            SoundManager.PlaySfx(counter is ShopSellCounter sell ? sell._sellAudioClip : ((ShopBuyCounter)counter)._buyAudioClip);
            // Only pages active in the hierarchy are refreshed; hidden pages keep their old lists.
            foreach (var page in _shopUI._tabPages) if (page.gameObject.activeInHierarchy) page.Refresh();
            // When selling, the cap is what the box still holds. When buying, it is the stock
            // capped at 99, so a stock of 150 gives 99.
            var left = counter is ShopSellCounter ? Data.Box.GetItemAmount(counter._itemID) : Mathf.Min(GetStock(counter._tabID, counter._itemID), 99);
            counter._maxAmount = left;
            counter._amountSlider.minValue = Mathf.Min(1, left);
            counter._amountSlider.maxValue = left;
            counter._maxAmountText.text = left.ToString();
            // Amount is not reset: buying 5 of 7 leaves 2, and Amount becomes Min(5, 2) = 2.
            counter.Amount = Mathf.Min(counter.Amount, left);
            // The counter is hidden once nothing is left, but Counter.Active still refers to it.
            if (left <= 0) counter.gameObject.SetActive(false);
            return true;
        }

        /// <summary>
        /// Empty by default. It receives the tab, item and amount of each completed trade.
        /// </summary>
        public virtual void OnTraded(int tabID, ItemID itemID, int amount) { }
    }

    public abstract partial class ShopCounter
    {
        public static string GetString(string key, params object[] args) => ShopText.Format(key, args);
    }

    public abstract partial class ShopListItem
    {
        public bool ConvertToKoreanNumber;
        public UnityEvent onClick => OnClick;
        /// <summary>
        /// Prices use Korean units when the flag is set, and the shortened K/M form otherwise.
        /// </summary>
        public string ConvertToShortNumber(int number) => ConvertToKoreanNumber ? ShopText.KoreanNumber(number) : ShopText.ShortNumber(number);
    }

    public partial class ShopTabPage
    {
        public int _currentPage;
        /// <summary>
        /// Set by RequestBuySell to the chosen item's index in its tab.
        /// </summary>
        public int _slotIndex;
    }

    public partial class ShopUI
    {
        public void Show()
        {
            gameObject.SetActive(true);
            // The stored tab index is clamped into range before it is reselected. With no tabs,
            // nothing is selected.
            if (_tabController.Tabs.Count > 0) _tabController.Select(_tabController.Tabs[Mathf.Clamp(_tabController.Index, 0, _tabController.Tabs.Count - 1)]);
            // Opening and localizing are started without being awaited, so Show returns before
            // either finishes.
            OpenUI().Forget();
            ApplyLocalizeData().Forget();
        }

        public void Hide() => CloseUI().Forget();
    }

    #region Shared texts, numbers and sprites

    static class ShopText
    {
        public static string Format(string key, params object[] args)
        {
            var text = LocalizeManager.LocalizeText(key);
            // With no args the localized text is returned as is. If the text equals the key, the
            // args are appended with spaces, so "K" with 3 and 4 gives "K 3 4". Otherwise
            // string.Format fills the text's placeholders.
            return args.Length == 0 || text == key ? (args.Length == 0 ? text : $"{text} {string.Join(" ", args)}") : string.Format(text, args);
        }

        /// <summary>
        /// Uses integer division, so 123,456 gives "123K" and 250,000,000 gives "250M". Below
        /// 100,000 the number keeps the current culture's group separators.
        /// </summary>
        public static string ShortNumber(int number) =>
            number >= 100_000_000 ? $"{number / 1_000_000}M" : number >= 100_000 ? $"{number / 1000}K" : number.ToString("N0");

        /// <summary>
        /// Uses Korean units with truncation, so 15,000 gives "1만" and 300,000,000 gives "3억".
        /// </summary>
        public static string KoreanNumber(int number) =>
            number >= 100_000_000 ? $"{number / 100_000_000}억" : number >= 10_000 ? $"{number / 10_000}만" : number.ToString("N0");
    }

    // Layout and animation constants of the shop windows
    public static class K
    {
        public const float FLCS = 10f;
        public const float LetterBoxHeight = 100f;

        public static class AnimationCurve { public const DG.Tweening.Ease A = DG.Tweening.Ease.OutBack; }
        public static class Speed01 { public const float Delay = 0.1f; }

        public static class Sprite
        {
            /// <summary>
            /// The int code is cast straight to ItemID.
            /// </summary>
            public static class Item { public static UnityEngine.Sprite Get(int code) => ItemManager.Instance.Icon((ItemID)code); }
            public static class Badge { public static UnityEngine.Sprite GetAsset(ItemID itemID) => ItemManager.Instance.BadgeImage(itemID); }
        }
    }

    // Texts of the shop windows
    public static class L
    {
        public class ItemText { public string NameKR; }

        /// <summary>
        /// Builds a new ItemText on every call, filled with the item manager's name.
        /// </summary>
        public static class ITEM { public static ItemText Get(ItemID itemID) => new() { NameKR = ItemManager.Instance.Name(itemID) }; }

        public static class COMMON
        {
            public static class GET
            {
                /// <summary>
                /// True only while the current language is Korean.
                /// </summary>
                public static class CommonItem { public static bool UseKoreanNumberOfPriceIcon => LocalizeManager.CurrentLanguage == Language.Korean; }
            }
        }

        public static class SHOP
        {
            /// <summary>
            /// The key is built from the tab's enum name, so TabID.Buy reads
            /// "SHOP_FISHERHOUSE_TAB_Buy".
            /// </summary>
            public class TabTexts { public ItemText this[TabID tabID] => new() { NameKR = LocalizeManager.LocalizeText($"SHOP_FISHERHOUSE_TAB_{tabID}") }; }

            public static class GET { public static readonly TabTexts FisherHouse = new(); }
        }

        public static void Refresh(int count, Action<int> refresh)
        {
            // Calls refresh once for each index from 0 to count - 1; a count of 0 or less calls
            // nothing.
            for (var i = 0; i < count; i++) refresh(i);
        }

        public static void RefreshTexts(Text text, Action<Text> refresh = null) => refresh?.Invoke(text);

        public static void RefreshTexts(Text[] texts, Action<Text> refresh = null)
        {
            // With no callback the loop visits every text and does nothing.
            foreach (var text in texts) refresh?.Invoke(text);
        }
    }

    // The wallet and the box as the shops read them
    public static class J
    {
        public static class Fund { public static int GetAmount() => CostManager.Instance.GetHaveAmount(CostID.Gold); }
        public static class Item { public static int GetCount(ItemID itemID) => Data.Box.GetItemAmount(itemID); }
    }

    public static class Data
    {
        // An item's texts and icon (empty for no item, e.g. a counter before a choice)
        public class ItemView
        {
            public readonly ItemID ID;
            readonly PlayScene.Item.IItem _item;
            /// <summary>
            /// An unknown id leaves _item null, so Name and the description are empty, Price is 0
            /// and the icon is null.
            /// </summary>
            public ItemView(ItemID id) { ID = id; ItemManager.Instance._concreteItems.TryGetValue(id, out _item); }
            public string Name => _item?.NameKey.FetchItemTranslation() ?? "";
            public int Price => _item?.Price ?? 0;
            /// <summary>
            /// The async getters complete at once, and the holder is not read.
            /// </summary>
            public UniTask<string> GetNameAsync(LocalHolder holder) => UniTask.FromResult(Name);
            public UniTask<string> GetDescriptionAsync(LocalHolder holder) => UniTask.FromResult(_item?.Description.FetchItemTranslation() ?? "");
            public UniTask<UnityEngine.Sprite> GetIconAsync(LocalHolder holder) => UniTask.FromResult(_item?.Icon);
        }

        /// <summary>
        /// Each lookup builds a fresh view; nothing is cached.
        /// </summary>
        public class ItemTable { public ItemView this[ItemID id] => new(id); }

        public static class Box
        {
            public static int GetItemAmount(ItemID itemID) =>
                ItemManager.Instance._concreteItems.TryGetValue(itemID, out var item) ? item.HaveCount : 0;
        }

        public static int Gold => CostManager.Instance.GetHaveAmount(CostID.Gold);
        public static readonly ItemTable Item = new();
    }

    // Who loaded an asset for a window (the assets here are resident, nothing is released)
    public class LocalHolder
    {
        public readonly object Owner;
        public LocalHolder(object owner) => Owner = owner;
    }

    public class SingleFileLocalHolder<T> : LocalHolder
    {
        public SingleFileLocalHolder(object owner) : base(owner) { }
    }

    public static class ShopTextExtensions
    {
        /// <summary>
        /// Returns a new color with the same RGB and the given alpha.
        /// </summary>
        public static Color SetA(this Color color, float alpha) => new(color.r, color.g, color.b, alpha);

        // The font of the current language (Resources/Fonts/<language>)
        public static void SetFont(this Text text)
        {
            // The font is looked up by language name. If none is found, the text keeps its current
            // font.
            var font = Resources.Load<Font>($"Fonts/{LocalizeManager.CurrentLanguage}");
            if (font != null) text.font = font;
        }
    }

    public static class DebugTool
    {
        public static void LogMethodName(string message) => Debug.Log($"[Shop] {message}");
    }

    // Hook that sorts a page's list after it is localized (none by default)
    public static class ShopItemControl
    {
        /// <summary>
        /// Null until assigned; nothing sorts while it is null.
        /// </summary>
        public static Action<ShopTabPage> OnSortListItem;
    }

    // Letter-box bars around the shop window; expanded when they are shown
    public class LetterBox : MonoBehaviour
    {
        public bool IsExpanded;
    }

    #endregion
}

namespace Obmelia.PlayScene.Shop.FisherHouse
{
    public partial class FisherHouse
    {
        // The fisher house buys every fish item; each tab of the table lists them
        public override void Init(ShopID shopID)
        {
            var fish = new List<ItemID>();
            // Every concrete item that is a FishItem is collected, in the dictionary's enumeration
            // order.
            foreach (var pair in ItemManager.Instance._concreteItems) if (pair.Value is Item.FishItem) fish.Add(pair.Key);
            // All fish sit under the single Buy tab, and the table is assigned before base.Init
            // runs.
            _tabItems = new Dictionary<TabID, ItemID[]> { { TabID.Buy, fish.ToArray() } };
            base.Init(shopID);
        }
    }

    // Sell prices: the item's price raised by the FishSellPriceIncrease buff (percent)
    public static class D
    {
        public class ShopItemPrice { public int Price; }

        public class ShopItemTable
        {
            /// <summary>
            /// Integer math truncates the result. A price of 100 with a buff of 15 gives 100 × 115
            /// / 100 = 115, while a price of 7 with a buff of 10 gives 770 / 100 = 7.
            /// </summary>
            public ShopItemPrice this[int tabID, ItemID itemID] =>
                new() { Price = ItemManager.Instance.Price(itemID) * (100 + BuffManager.Instance.Value(BuffID.FishSellPriceIncrease)) / 100 };
        }

        public static readonly ShopItemTable ShopItem = new();
    }

    /// <summary>
    /// The explicit 100 makes that reason's channel id 100.
    /// </summary>
    public enum CurrencyModifyReason { Fund, Fund_Shop_UpdateText_100 = 100 }
    public enum OBSERVE_ACTION { GOLD }
    public enum CustomAction { UpdateText }

    // Observation channels of the currency changes, one per reason; a channel keeps its observers
    public class OBSERVATION
    {
        /// <summary>
        /// Static and shared, so a channel and its observers outlive any one shop.
        /// </summary>
        public static readonly Dictionary<int, OBSERVATION> Channels = new();

        public OBSERVE_ACTION Category;
        public CustomAction Action;
        public int Period;
        public readonly List<OBSERVATION> Observers = new();

        /// <summary>
        /// The first request for an id creates the channel with Period equal to the id and stores
        /// it. Later requests return that same instance.
        /// </summary>
        public static OBSERVATION Channel(int id) => Channels.TryGetValue(id, out var channel) ? channel : Channels[id] = new OBSERVATION { Period = id };
    }

    public readonly struct INT
    {
        public readonly int Value;
        INT(int value) => Value = value;
        public static explicit operator INT(CurrencyModifyReason reason) => new((int)reason);
        /// <summary>
        /// Casting an INT to OBSERVATION fetches the channel for that reason, creating it if
        /// needed.
        /// </summary>
        public static explicit operator OBSERVATION(INT id) => OBSERVATION.Channel(id.Value);
    }

    public readonly struct LONG
    {
        public readonly long Value;
        LONG(long value) => Value = value;
        public static explicit operator LONG(CurrencyModifyReason reason) => new((long)reason);
        /// <summary>
        /// The long id is cast to int before the lookup.
        /// </summary>
        public static explicit operator OBSERVATION(LONG id) => OBSERVATION.Channel((int)id.Value);
    }
}
