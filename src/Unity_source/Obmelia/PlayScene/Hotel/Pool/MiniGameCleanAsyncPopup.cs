/*
 * Wraps a cleaning screen as a hotel chore. The caller passes the reward offset, so an offset of
 * 0.5 pays (int)(100 × 1.5) = 150 gold on a clear.
 */
namespace Obmelia.PlayScene.Hotel
{
    public class MiniGameCleanAsyncPopup : MiniGameAsyncPopup
    {
        public readonly UICleanMiniGame UI;

        public MiniGameCleanAsyncPopup(UICleanMiniGame ui, float rewardOffset)
        {
            UI = ui;
            RewardOffset = rewardOffset;
        }

        public override MiniGameID MiniGameID => UI.MiniGame.MiniGameID;
    }
}
