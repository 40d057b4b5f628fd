namespace Obmelia.PlayScene.Hotel
{
    // A cleaning chore: the mini-game it plays and its place on the day's schedule
    public class CleanMiniGame
    {
        public readonly MiniGameID MiniGameID;
        public readonly EventScheduleID EventScheduleID;

        public CleanMiniGame(MiniGameID miniGameID, EventScheduleID eventScheduleID)
        {
            MiniGameID = miniGameID;
            EventScheduleID = eventScheduleID;
        }
    }
}
