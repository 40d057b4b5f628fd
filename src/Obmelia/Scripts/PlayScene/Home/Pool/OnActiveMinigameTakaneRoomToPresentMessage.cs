namespace Obmelia.PlayScene.Home.Pool
{
    // Asks for the pool mini-game of the present timeline.
    public class OnActiveMinigameTakaneRoomToPresentMessage
    {
        public string message;
    }
}
