namespace Obmelia.PlayScene.Item
{
    // The hotel's mop: "using" it in the inventory takes it in hand for the pool's chores
    public class Mop : ItemBase, IUseItem
    {
        public override string Name => LocalizeManager.LocalizeText("ITEM_Mop");
        public override string Description => LocalizeManager.LocalizeText("ITEM_Mop_DESCRIPTION");
        public override string IconName => nameof(Mop);
        public override ItemType ItemType => ItemType.Equipment;

        public bool Use()
        {
            if (HaveCount <= 0) return false;
            global::Obmelia.PlayScene.PlayData.I.TakeInHand(ItemID);
            return true;
        }
    }
}
