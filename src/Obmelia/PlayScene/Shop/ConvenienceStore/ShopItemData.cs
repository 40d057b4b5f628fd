/*
 * Holds one shop entry: the item identifier with its price and stock count, all set together
 * through the constructor.
 */
namespace Obmelia.PlayScene.Shop.ConvenienceStore
{
    public partial class ShopItemData
    {
        public ItemID ItemID;
        public int Price;
        public int Stock;

        public ShopItemData(ItemID itemID, int price, int stock)
        {
            ItemID = itemID;
            Price = price;
            Stock = stock;
        }
    }
}
