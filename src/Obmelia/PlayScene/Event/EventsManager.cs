namespace Obmelia.PlayScene.Event
{
    // The event list as the wish events reach it (the play scene's EventManager)
    public class EventsManager
    {
        /// <summary>
        /// Both forwards are null-conditional and do nothing without an EventManager. The refresh
        /// reapplies all play data, not one room.
        /// </summary>
        public static readonly EventsManager Instance = new();

        // The events that wait in the room are checked again (their conditions may have changed)
        public void RoomEventsListRefresh(SpotID roomID) => EventManager.Instance?.ApplyPlayData();

        // A done event leaves the waiting list
        public void RemoveCache(EventID eventID) => EventManager.Instance?.RemoveActivated(eventID);
    }
}
