namespace Obmelia.PlayScene.Home.LivingRoom
{
    // The message of a mini-game channel (TGame: the game family, TContent: its content kind).
    public class MiniGameSubject<TGame, TContent>
    {
        public class Parameter : IMiniGameMessage
        {
            public MiniGameID miniGameID { get; set; }
        }
    }
}
