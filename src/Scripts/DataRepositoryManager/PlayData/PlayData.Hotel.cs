using System;
using Obmelia.PlayScene.Hotel;

namespace Obmelia.PlayScene
{
    // The hotel's part of the play data: the tool the player holds, the room's rating and the guests' events.
    public partial class PlayData
    {
        // The item the player took in hand (from the inventory); dropped once the player no longer has it
        public InventoryItemEntry onItemEntry;

        public bool onHand => onItemEntry != null && ItemManager.I != null &&
                              ItemManager.I._concreteItems.TryGetValue(onItemEntry.ItemID, out var item) && item.HaveCount > 0;

        public bool OnHand
        {
            get => onHand;
            set { if (!value) onItemEntry = null; }
        }

        public readonly RoomData Room = new();
        public readonly EventLog Event = new();

        // A dish is carried with its servings (up to six plates); a tool with none
        public void TakeInHand(ItemID itemID) => onItemEntry = new InventoryItemEntry
        {
            ItemID = itemID,
            SixProperty = Item.ItemBase.All.TryGetValue(itemID, out var item) && item is Item.ICookItem ? Math.Min(item.HaveCount, 6) : null,
            Palette = new EventSchedule.Palette(itemID),
        };

        public class InventoryItemEntry
        {
            public ItemID ItemID;
            // A dish's serving (how many of six portions are left); null for tools
            public int? SixProperty;
            public EventSchedule.Palette Palette;
        }

        // The hotel rooms' rating (0-100): it raises what the hotel chores pay
        public class RoomData
        {
            public float Rating;
        }

        public class EventLog
        {
            public bool IsClear(EventID eventID) => EventManager.LoadState(eventID) == EventState.Complete;
        }
    }
}
