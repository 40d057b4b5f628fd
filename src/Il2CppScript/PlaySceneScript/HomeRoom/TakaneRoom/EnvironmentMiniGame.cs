namespace Obmelia.PlayScene.Home
{
    // The mini-game last opened from a room, and how it ended.
    public class EnvironmentMiniGame
    {
        public MiniGameID ID;
        public bool IsClear;
        public readonly MiniGameStateMachine StateMachine = new();
    }
}
