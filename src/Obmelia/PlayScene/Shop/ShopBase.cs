/*
 * Abstract shop component that stores its shop ID, hands itself to its ShopUI on Init, and carries
 * out trades against the item box and gold. Subclasses supply tab names, tab item lists and
 * prices. Stock defaults to unlimited. BuyItem checks stock and then affordability before it adds
 * the items and takes the gold. SellItem checks that the box holds enough before it removes the
 * items and grants the gold. Show and Hide forward to the UI.
 */
using Obmelia.PlayScene.Item;
using UnityEngine;

namespace Obmelia.PlayScene.Shop
{
    public abstract partial class ShopBase : MonoBehaviour, IInitializable<ShopID>, ISubscriber, IShowable
    {
        [SerializeField] public ShopUI _shopUI;

        public ShopID _shopID;

        public ShopID ShopID
        {
            get => _shopID;
            set => _shopID = value;
        }

        public virtual void Init(ShopID shopID)
        {
            _shopID = shopID;

            _shopUI.Init(this);
        }

        public virtual void SubscribeObserver()
        {
        }

        /// <summary>
        /// int.MaxValue stands for no stock limit, so the stock check in BuyItem cannot fail unless
        /// a subclass overrides this.
        /// </summary>
        public virtual int GetStock(int tabID, ItemID itemID) => int.MaxValue;
        public abstract string GetTabName(int tabID);
        public abstract ItemID[] GetTabItems(int tabID);
        public abstract int GetPrice(int tabID, ItemID itemID);

        public virtual bool BuyItem(int tabID, ItemID itemID, int amount)
        {
            // Example: price 40 and amount 3 cost 120 gold. The purchase is refused if stock is
            // below 3 or gold is below 120.
            if (GetStock(tabID, itemID) < amount) return false;
            else if (GetPrice(tabID, itemID) * amount > Data.Gold) return false;


            Scene.Box.Earn(itemID, amount, GetString("Box/ShopBase/BuyItem"));
            Scene.Gold.ConsumeGold(GetPrice(tabID, itemID) * amount);

            return true;
        }
        public virtual bool SellItem(int tabID, ItemID itemID, int amount)
        {
            if (amount > Data.Box.GetItemAmount(itemID)) return false;

            Scene.Box.Consume(itemID, amount, GetString("Box/ShopBase/SellItem"));
            Scene.Gold.GetGold(GetPrice(tabID, itemID) * amount);

            return true;
        }

        public virtual void Show()
        {
            _shopUI.Show();
        }
        public virtual void Hide()
        {
            _shopUI.Hide();
        }
    }
}
