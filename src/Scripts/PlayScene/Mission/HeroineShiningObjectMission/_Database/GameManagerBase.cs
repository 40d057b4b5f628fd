/*
 * A single shared Records object lets missions read the spot object records and ask, for an
 * ingredient ID, whether its item is held.
 */
using System.Collections.Generic;

namespace Obmelia.PlayScene.UI
{
    // The records the missions read: spot objects they may place, and whether an item is held
    public static class GameManagerBase
    {
        public static readonly Records Data = new();

        public class Records
        {
            public readonly SpotObjects SpotObjectRecordManager = new();
            public readonly Items ItemRecordManager = new();
        }

        public class SpotObjects
        {
            public readonly List<SpotObjectRecord> Records = new();
            /// <summary>
            /// Copies the list on each call, so a caller can loop over the array while Records
            /// changes.
            /// </summary>
            public SpotObjectRecord[] SpotObjectRecords => Records.ToArray();
        }

        public class Items
        {
            /// <summary>
            /// Null when the repository has no data for the item; IHave 0 gives false, any count
            /// above zero gives true.
            /// </summary>
            public ItemRecord GetRecord(IngredientCollectableID id) =>
                DataRepositoryManager.Instance.GetItemData(id.ItemID) is { } item ? new ItemRecord { Is_In_Inventory = item.IHave > 0 } : null;
        }

        public class ItemRecord
        {
            public bool Is_In_Inventory;
        }
    }
}
