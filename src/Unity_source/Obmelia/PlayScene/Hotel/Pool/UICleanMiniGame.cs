/*
 * Holds the cleaning mini-game that the popup reads its MiniGameID from.
 */
namespace Obmelia.PlayScene.Hotel
{
    // The cleaning mini-game's screen
    public class UICleanMiniGame
    {
        public readonly CleanMiniGame MiniGame;

        public UICleanMiniGame(CleanMiniGame miniGame) => MiniGame = miniGame;
    }
}
