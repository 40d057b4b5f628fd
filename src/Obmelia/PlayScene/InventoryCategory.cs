namespace Obmelia.PlayScene
{
    // Pages of the inventory: consumables (fish, dishes, ingredients), equipment and key items, the rest
    public enum InventoryCategory
    {
        /// <summary>
        /// The order matters: the page buttons step through these by int value, modulo the page
        /// count.
        /// </summary>
        OneShot,
        Equipment,
        Etc,
    }
}
