/*
 * Defines the shared shape of cookable dishes: a recipe as a list of item-and-amount pairs, a
 * success probability, and a Use that takes one of the dish out of the player's inventory.
 */
using System.Collections.Generic;

namespace Obmelia.PlayScene.Item
{
    public struct CookIngredientData
    {
        public ItemID ItemID;
        public int Amount;
        public ItemID RequiredItemID => ItemID;

        public CookIngredientData(ItemID itemID, int amount)
        {
            ItemID = itemID;
            Amount = amount;
        }
    }

    public abstract class CookItemBase : ItemBase, ICookItem, IUseItem
    {
        public override ItemType ItemType => ItemType.Cook;
        /// <summary>
        /// A percentage that subclasses may lower; the default is 100.
        /// </summary>
        public virtual int SuccessProb => 100;

        /// <summary>
        /// Overrides build a new list on every read, so a caller that edits the returned list does
        /// not change the recipe.
        /// </summary>
        public abstract List<CookIngredientData> NeedIngredients { get; }

        /// <summary>
        /// Returns false without touching the inventory when the player holds none. Overrides call
        /// this first and apply their effect only when it returns true.
        /// </summary>
        public virtual bool Use()
        {
            var owner = GameManager.Get<UserDataManager>().UserData;
            var item = owner.GetItem(ItemID);

            if (item != null && item.Amount >= 1)
            {
                // eating a dish uses it up (the ingredients were used when it was cooked)
                owner.ConsumeItem(ItemID, 1);

                return true;
            }

            return false;
        }
    }
}
