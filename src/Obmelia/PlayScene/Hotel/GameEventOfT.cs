namespace Obmelia.PlayScene.Hotel
{
    // The hotel chores' "finished" events: the mini-game each chore plays, whose clear finishes it
    public static class GameEvent<T>
    {
        /// <summary>
        /// T is unused, so every GameEvent&lt;T&gt; holds these same IDs.
        /// </summary>
        public static readonly MiniGameID FinishedFixBroom = MiniGameID.HotelLobby_Carrier;
        public static readonly MiniGameID FinishedBugControl = MiniGameID.Spider;
        public static readonly MiniGameID FinishedDentalSpit = MiniGameID.HotelPool_Sun;
        public static readonly MiniGameID FinishedFillAirIntoTube = MiniGameID.HotelPool_Beach;
        public static readonly MiniGameID FinishedElevatorAdjustment = MiniGameID.HotelLobby_Elevator;
    }
}
