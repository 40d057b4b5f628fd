/*
 * Stages of a room mini-game; the state machine starts at Playing and stops changing after
 * GameOver.
 */
namespace Obmelia.PlayScene.Home
{
    public enum MiniGameState
    {
        None, Playing, GameOver,
    }
}
