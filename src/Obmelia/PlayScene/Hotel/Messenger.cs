namespace Obmelia.PlayScene.Hotel
{
    // Broadcasts a hotel event to its subscribers (through the game's Observer)
    public static class Messenger
    {
        /// <summary>
        /// The event is handed straight to Observer.Publish, with no hotel-side filtering.
        /// </summary>
        public static void Broadcast(GameEvent gameEvent) => Observer.Publish(gameEvent);
    }
}
