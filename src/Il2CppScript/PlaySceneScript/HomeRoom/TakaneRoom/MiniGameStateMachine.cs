namespace Obmelia.PlayScene.Home
{
    // The state of a mini-game opened from a room: playing, then over once its room has taken the result.
    public class MiniGameStateMachine
    {
        public MiniGameState State { get; private set; } = MiniGameState.Playing;

        public bool RequestStateChange(MiniGameState state)
        {
            if (State == MiniGameState.GameOver) return false;
            State = state;
            return true;
        }
    }
}
