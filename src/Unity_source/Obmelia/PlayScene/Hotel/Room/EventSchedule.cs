namespace Obmelia.PlayScene.Hotel
{
    // The day's hotel chores: which chore an item in hand is meant for
    public static class EventSchedule
    {
        public class Palette
        {
            public readonly ItemID ItemID;
            public readonly EventScheduleID EventScheduleID;

            // a dish is served on a room's table, a tool cleans the pool
            public Palette(ItemID itemID)
            {
                ItemID = itemID;
                EventScheduleID = itemID == ItemID.Mop ? EventScheduleID.HotelPool_Sun : EventScheduleID.HotelRoom_Table;
            }
        }
    }
}
