namespace Obmelia.PlayScene.Mission.Deliver
{
    // The player's ordinary (non-key) items
    public class OrdinaryItem
    {
        public static readonly OrdinaryItem instance = new();

        public readonly ItemBag item = new();
    }
}
