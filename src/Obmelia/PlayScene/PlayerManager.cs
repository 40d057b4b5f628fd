using System.Collections.Generic;

namespace Obmelia.PlayScene
{
    // The player's saved data and inventory as the beach cleaning reaches them
    public partial class PlayerManager
    {
        /// <summary>
        /// Created once with the class and never replaced.
        /// </summary>
        public static PlayerManager Instance { get; } = new();

        public readonly PlayerData PlayDataManager = new();
        public readonly PlayerInventory InventoryManager = new();

        // The player's figure stands at the point (a spawn point of a room)
        public void SyncPlayerPosition(UnityEngine.Transform point)
        {
            // Does nothing if either the point or the player is missing.
            if (point != null && global::Player.Instance != null) global::Player.Instance.transform.position = point.position;
        }

        public class SaveData
        {
            // the live cleaning record of the loaded game
            public BeachCleaningDTO CleaningData => DataRepositoryManager.Instance._beachCleaningRepository.data;
        }

        public class PlayerData
        {
            public SaveData Data { get; } = new();
            /// <summary>
            /// Writes the repository's live record back, so any change made through CleaningData is
            /// what gets saved.
            /// </summary>
            public void Save() => DataRepositoryManager.Instance.UpdateBeachCleaningData(Data.CleaningData);
        }

        // Items by the cleaning's numbering: 90 the trash bag, 100 + n the finds of trash type n
        public class PlayerInventory
        {
            /// <summary>
            /// An id missing from this table makes AddItemById and GetItemById throw
            /// KeyNotFoundException.
            /// </summary>
            public static readonly Dictionary<int, ItemID> Items = new()
            {
                [90] = ItemID.Can, [100] = ItemID.Twigs, [101] = ItemID.WoodPiece, [102] = ItemID.SeaShell,
                [103] = ItemID.Salt, [104] = ItemID.SeaUrchin, [105] = ItemID.GoldBeads,
            };

            /// <summary>
            /// Adds exactly one item per call.
            /// </summary>
            public void AddItemById(int id) => ItemManager.Instance.IncreaseIHave(Items[id], 1);

            public Item.IItem GetItemById(int id) => Item.ItemBase.All[Items[id]];
        }
    }

    public static class SpotObjectLookup
    {
        /// <summary>
        /// Adds a static SpotManager.Get&lt;T&gt;(). Each call scans all loaded objects, inactive
        /// ones included.
        /// </summary>
        extension(SpotManager)
        {
            // the spot objects of that kind placed in the play scene (hidden ones too)
            public static T[] Get<T>() where T : SpotObject => UnityEngine.Object.FindObjectsOfType<T>(true);
        }
    }
}
