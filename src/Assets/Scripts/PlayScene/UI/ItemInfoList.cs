/*
 * Builds the gift window's item info from ItemManager on each call. An unknown item or a missing
 * manager yields empty strings and zero favor.
 */
namespace Obmelia.BattleScene
{
    // A gift item as the gift window shows it (name, image, favour it gives), read from the item data
    public class ItemInfo
    {
        public class LocalTable
        {
            public string _name;
            public string _description;
        }

        public int _favorValue;
        public string _itemImageName;
        public LocalTable _itemLocalTable;
    }

    public class ItemInfoList
    {
        public static ItemInfoList Instance { get; } = new();

        public ItemInfo GetData(ItemID itemID)
        {
            var items = PlayScene.ItemManager.Instance;
            // The fallback gives empty strings rather than nulls for the name, description and
            // image name.
            if (items == null || items._concreteItems == null || !items._concreteItems.ContainsKey(itemID))
                return new ItemInfo { _itemImageName = "", _itemLocalTable = new ItemInfo.LocalTable { _name = "", _description = "" } };
            return new ItemInfo
            {
                _favorValue = items.IsGiftItem(itemID) ? items.GiftIncreaseAmount(itemID) : 0,
                _itemImageName = $"Images/Item/{itemID}",
                _itemLocalTable = new ItemInfo.LocalTable { _name = items.Name(itemID), _description = items.Description(itemID) },
            };
        }
    }
}
