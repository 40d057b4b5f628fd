using System.Collections.Generic;

namespace Obmelia.PlayScene.LightHouse.Backyard
{
    // The player's state at the lighthouse: who is played, the worn half-body parts, story flags and the item box.
    public class PlayerStateSystem : Singleton<PlayerStateSystem>
    {
        public class Inventory
        {
            // True when the player has the item; amount is how many.
            public bool GetItem(ItemID itemID, out int amount)
            {
                amount = ItemManager.Instance != null && ItemManager.Instance._concreteItems.TryGetValue(itemID, out var item) ? item.HaveCount : 0;
                return amount > 0;
            }
        }

        public static CharacterID CharacterID { get; set; } = CharacterID.Player;
        public static readonly List<string> HalfBody = new();

        public readonly HashSet<string> EnvFlags = new();
        public Inventory PlayerInventory { get; } = new();
    }
}
