namespace Obmelia.PlayScene.Hotel
{
    // The hotel chores on the day's schedule
    public enum EventScheduleID { None, HotelPool_Sun, HotelPool_Beach, HotelRoom_Table }
}
