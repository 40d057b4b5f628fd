/*
 * Pairs the table mini-game with the reward offset that MiniGameTableAsyncPopup copies when it is
 * built.
 */
namespace Obmelia.PlayScene.Hotel
{
    // The room table mini-game's screen
    public class UITableMiniGame
    {
        public readonly TableMiniGame MiniGame;
        public readonly float RewardOffset;

        public UITableMiniGame(TableMiniGame miniGame, float rewardOffset)
        {
            MiniGame = miniGame;
            RewardOffset = rewardOffset;
        }
    }
}
