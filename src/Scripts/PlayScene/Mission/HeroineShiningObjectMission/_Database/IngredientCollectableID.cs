namespace Obmelia.PlayScene.UI
{
    // The item a collectable spot object gives
    public readonly struct IngredientCollectableID
    {
        public readonly ItemID ItemID;
        public IngredientCollectableID(int spotObjectID) => ItemID = (ItemID)spotObjectID;
    }
}
