using System.Collections.Generic;

namespace Obmelia.PlayScene.Item
{
    public struct CookIngredientData
    {
        public ItemID ItemID;
        public int Amount;

        public CookIngredientData(ItemID itemID, int amount)
        {
            ItemID = itemID;
            Amount = amount;
        }
    }

    public abstract class CookItemBase : ItemBase, ICookItem, IUseItem
    {
        public override ItemType ItemType => ItemType.Cook;
        public virtual int SuccessProb => 100;

        public abstract List<CookIngredientData> NeedIngredients { get; }

        public virtual bool Use()
        {
            var owner = GameManager.Get<UserDataManager>().UserData;
            var item = owner.GetItem(ItemID);

            if (item != null && item.Amount >= 1)
            {
                foreach (var data in NeedIngredients)
                {
                    owner.ConsumeItem(data.ItemID, data.Amount);
                }

                owner.GetItem(ItemID).Add();

                return true;
            }

            return false;
        }
    }
}
