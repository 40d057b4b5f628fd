namespace Obmelia.PlayScene.Mission.Deliver
{
    // How many of an item the player holds (the save's item data, changed through the item manager when it knows the item)
    public class ItemStack
    {
        public readonly ItemID ID;

        public ItemStack(ItemID id) => ID = id;

        public int Amount
        {
            get => DataRepositoryManager.Instance.GetItemData(ID)?.IHave ?? 0;
            set
            {
                int delta = value - Amount;
                if (delta == 0) return;
                var items = ItemManager.Instance;
                if (items != null && items._concreteItems != null && items._concreteItems.ContainsKey(ID))
                {
                    if (delta > 0) items.IncreaseIHave(ID, delta);
                    else items.DecreaseIHave(ID, -delta);
                    return;
                }
                var data = DataRepositoryManager.Instance.GetItemData(ID);
                if (data == null) return;
                data.IHave = System.Math.Max(0, value);
                DataRepositoryManager.Instance.UpdateItemData(data);
            }
        }
    }
}
