/*
 * Keeps an ID-keyed table of all item definitions and routes item queries and count changes
 * through it. Init fills the table from Item.ItemBase.All, initialises each item and creates the
 * three observables; ApplyPlayData then loads saved counts. IncreaseIHave and DecreaseIHave
 * publish the specific observable and then the general change observable, and only when the count
 * actually changed. The cooking methods resolve a recipe item to the cook item it names before
 * they read ingredient lists, and TimelyProcess forwards day changes to every item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public partial class ItemManager : OdinSingleton<ItemManager>, IInitializable, ITimelyProcess
    {
        public static ItemManager I => Instance;

        public Dictionary<ItemID, Item.IItem> _concreteItems;
        public Observable<ItemID> _onItemIHaveIncrease;
        public Observable<ItemID> _onItemIHaveDecrease;
        public Observable<ItemID> _onItemIHaveChange;

        public IObservable<ItemID> OnItemIHaveIncrease => _onItemIHaveIncrease;
        public IObservable<ItemID> OnItemIHaveDecrease => _onItemIHaveDecrease;
        public IObservable<ItemID> OnItemIHaveChange => _onItemIHaveChange;

        public void Init()
        {
            if (_concreteItems == null)
            {
                _concreteItems = new Dictionary<ItemID, Item.IItem>();
            }
            var items = Item.ItemBase.All.Values;

            foreach(var item in items)
            {
                // Dictionary.Add throws if two items share an ItemID, and it also throws if Init
                // runs again on a table that is already filled.
                _concreteItems.Add(item.ItemID, item);
            }

            foreach (var kp in _concreteItems)
            {
                kp.Value.Init();
            }

            _onItemIHaveIncrease = new Observable<ItemID>();
            _onItemIHaveDecrease = new Observable<ItemID>();
            _onItemIHaveChange = new Observable<ItemID>();
        }

        public void ResetSubject()
        {
            foreach (var kp in _concreteItems)
            {
                kp.Value.ResetSubject();
            }
        }

        public void ApplyPlayData()
        {
            foreach (var data in PlayData.I.ItemData)
            {
                // Counts are written straight to HaveCount, so the increase and decrease
                // observables do not fire for loaded data.
                _concreteItems[data.ItemID].HaveCount = data.Amount;
            }

            // One change notification is published for the whole load, with ItemID.PearlPupa as
            // its argument, rather than one per loaded item.
            _onItemIHaveChange.Publish(ItemID.PearlPupa);
        }

        public bool IsNoShowInInventory(ItemID itemID)
        {
            return _concreteItems[itemID]._noShowInInventory;
        }

        public bool IsGiftItem(ItemID itemID)
        {
            return _concreteItems[itemID] is Item.IGiftItem;
        }

        public bool IsUseItem(ItemID itemID)
        {
            return _concreteItems[itemID] is Item.IUseItem;
        }

        public int GiftIncreaseAmount(ItemID itemID)
        {
            // The direct cast throws InvalidCastException for items that are not gift items; check
            // IsGiftItem first.
            return ((Item.IGiftItem)_concreteItems[itemID]).CalcuIncreasePlayerAmount();
        }

        public string Name(ItemID itemID)
        {
            return _concreteItems[itemID].NameKey.FetchItemTranslation();
        }

        public string Description(ItemID itemID)
        {
            return _concreteItems[itemID].Description.FetchItemTranslation();
        }

        public Item.ItemType Type(ItemID itemID)
        {
            return _concreteItems[itemID].ItemType;
        }

        public int Price(ItemID itemID)
        {
            return _concreteItems[itemID].Price;
        }

        public string IconName(ItemID itemID) => _concreteItems[itemID].IconName;
        public string SilhouetteIconName(ItemID itemID) => _concreteItems[itemID].SilhouetteIconName;
        public Sprite Icon(ItemID itemID) => GD.GetIcon(IconName(itemID));
        public Sprite BadgeImage(ItemID itemID)
        {
            var badge = _concreteItems[itemID].BadgeName;
            // Null means the item has no badge; GD.GetIcon is only asked for a name that is
            // present.
            return string.IsNullOrEmpty(badge) ? null : GD.GetIcon(badge);
        }

        #region Handle Item I Have

        public bool IncreaseIHave(ItemID itemID, int count)
        {
            var increased = _concreteItems[itemID].IncreaseIHave(count);

            // Nothing is published when the item reports no increase, so subscribers see only real
            // changes.
            if (increased)
            {
                _onItemIHaveIncrease.Publish(itemID);
                _onItemIHaveChange.Publish(itemID);
            }

            return increased;
        }

        /// <summary>
        /// Returns the amount actually removed; notifications go out only when it is above zero.
        /// </summary>
        public int DecreaseIHave(ItemID itemID, int count)
        {
            var decreased = _concreteItems[itemID].DecreaseIHave(count);

            if (decreased > 0)
            {
                _onItemIHaveDecrease.Publish(itemID);
                _onItemIHaveChange.Publish(itemID);
            }

            return decreased;
        }

        public bool Use(ItemID itemID)
        {
            // For an item that is not a use item the as-cast yields null and Use throws
            // NullReferenceException, so callers must check IsUseItem first.
            var item = _concreteItems[itemID] as Item.IUseItem;

            return item.Use();
        }

        #endregion

        #region Aquarium

        public FishID FishID(ItemID fishID)
        {
            var item = _concreteItems[fishID] as Item.FishItem;

            return item.FishID;
        }

        public bool IsFishItem(ItemID itemID)
        {
            return _concreteItems[itemID] is Item.FishItem;
        }

        #endregion

        #region Cook

        public Sprite IngredientIcon(ItemID ingredientID)
        {
            return _concreteItems[ingredientID].Icon;
        }

        public bool IsCookItem(ItemID itemID)
        {
            return _concreteItems[itemID] is Item.ICookItem;
        }

        public bool IsRecipeItem(ItemID itemID)
        {
            return _concreteItems[itemID] is Item.IRecipeItem;
        }

        public ItemID GetRecipeCookItem(ItemID recipeID)
        {
            var item = _concreteItems[recipeID] as Item.IRecipeItem;

            return item.CookID;
        }

        public List<Item.CookIngredientData> NeedToCookIngredients(ItemID cookItemID)
        {
            var originCookItemID = cookItemID;

            // A recipe item has no ingredient list of its own; it is resolved to its CookID. For
            // example, a recipe whose CookID is item C returns C's NeedIngredients.
            if (_concreteItems[cookItemID] is Item.IRecipeItem)
            {
                originCookItemID = GetRecipeCookItem(cookItemID);
            }

            var item = _concreteItems[originCookItemID] as Item.ICookItem;

            return item.NeedIngredients;
        }

        public int HaveIngregdient(Item.CookIngredientData data)
        {
            return _concreteItems[data.ItemID].HaveCount;
        }

        // 만들 수 있으면 true, 아니면 false
        public bool CanCook(ItemID cookItemID, int amount)
        {
            List<Item.CookIngredientData> ingredients = NeedToCookIngredients(cookItemID);

            foreach (var data in ingredients)
            {
                var haveCount = ItemManager.I.HaveIngregdient(data);

                // Each ingredient needs Amount × amount in stock. For example, Amount 2 and amount
                // 3 need 6, so holding 5 returns false. An empty ingredient list returns true.
                if (haveCount < data.Amount * amount)
                {
                    return false;
                }
            }

            return true;
        }

        public bool MakeCookItem(ItemID cookItemID, int amount)
        {
            if (!CanCook(cookItemID, amount))
            {
                return false;
            }

            List<Item.CookIngredientData> ingredients = NeedToCookIngredients(cookItemID);

            foreach (var data in ingredients)
            {
                // Ingredients are deducted here, before the cook item's MakeCookItem runs, and its
                // result is returned as it stands.
                ItemManager.I.DecreaseIHave(data.ItemID, data.Amount * amount);
            }

            // Resolves the recipe to its cook item again, the same way NeedToCookIngredients does.
            var item = _concreteItems[IsRecipeItem(cookItemID) ? GetRecipeCookItem(cookItemID) : cookItemID] as Item.ICookItem;

            return item.MakeCookItem(amount);
        }

        #endregion

        public void TimelyProcess()
        {
            foreach(var kp in _concreteItems)
            {
                // Every item gets the day-change call, whatever its type.
                kp.Value.WhenDayChange();
            }
        }
    }
}
