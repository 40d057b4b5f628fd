namespace Obmelia.PlayScene.Hotel
{
    // Serving a dish on a guest room's table: the dish, its chore on the schedule and the servings brought
    public class TableMiniGame
    {
        public readonly ItemID ItemID;
        public readonly EventScheduleID EventScheduleID;
        public readonly int Servings;

        public MiniGameID MiniGameID => MiniGameID.HotelRoom_Table;

        public TableMiniGame(ItemID itemID, EventScheduleID eventScheduleID, int servings)
        {
            ItemID = itemID;
            EventScheduleID = eventScheduleID;
            Servings = servings;
        }
    }
}
