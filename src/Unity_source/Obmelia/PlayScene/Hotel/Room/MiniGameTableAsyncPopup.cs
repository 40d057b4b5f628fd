/*
 * Wraps a room table screen. Unlike the cleaning popup, it copies its reward offset from the
 * screen instead of taking it as a parameter.
 */
namespace Obmelia.PlayScene.Hotel
{
    public class MiniGameTableAsyncPopup : MiniGameAsyncPopup
    {
        public readonly UITableMiniGame UI;

        public MiniGameTableAsyncPopup(UITableMiniGame ui)
        {
            UI = ui;
            RewardOffset = ui.RewardOffset;
        }

        public override MiniGameID MiniGameID => UI.MiniGame.MiniGameID;
    }
}
