namespace Obmelia.PlayScene.Mission.Deliver
{
    // The player's items as the missions count them: Item[id].Amount, Amount(id), Amount(id, change)
    public class ItemBag
    {
        public ItemBag Item => this;

        [System.Runtime.CompilerServices.IndexerName("Stack")]
        public ItemStack this[ItemID itemID] => new(itemID);

        public int Amount(ItemID itemID) => this[itemID].Amount;

        /// <summary>
        /// Returns the amount after the change: 3 with change -1 gives 2.
        /// </summary>
        public int Amount(ItemID itemID, int change) => this[itemID].Amount += change;
    }
}
