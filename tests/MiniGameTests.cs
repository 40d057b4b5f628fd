/*
 * These tests play the mini-games through host commands and read MiniGameManager and CostManager.
 * One test loses a kitchen table round on its clock, and another runs house work, which chains the
 * chores already played from room objects. The shared helpers enter a Home room through the map
 * and drag each of three trash pieces into a table's can.
 */
using System.Linq;
using Obmelia.PlayScene;
using Xunit;

namespace Obmelia.Tests
{
    // The mini-game layer: each game's clock, and house work (a timed chain of the house chores the player has reached)
    public class MiniGameTests
    {
        const string Games = "Main/Canvas/MiniGames";
        const string Rooms = "Main/Spots/Home";

        static MiniGameManager Manager => MiniGameManager.Instance;

        static Host.Game EnterHome(string room)
        {
            var game = TestHost.StartPlay();
            // The map is opened and Home is picked before the minimap room is clicked.
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Home", "wait 1", $"click {Rooms}/MiniMap/{room}", "wait 1");
            return game;
        }

        static void ClearTable(Host.Game game, string name)
        {
            // Trash1 to Trash3 are dragged in turn without waits between them, so callers add
            // their own wait for the round to end.
            for (int i = 1; i <= 3; i++) game.Run($"drag {Games}/{name}/Content/Table/Trash{i} {Games}/{name}/Content/TrashCan");
        }

        [Fact]
        public void KitchenTable_TrashBesideTheCanStays_TheRoundFailsOnItsClock()
        {
            var game = EnterHome("Kitchen");
            game.Run($"click {Rooms}/Kitchen/KitchenDirtyTable", "wait 2");
            Assert.Equal(MiniGameID.MsTableCleaning, Manager._playingMiniGame);
            // Trash dropped back on the table instead of the can stays there, and after 20 seconds
            // the round is still running.
            game.Run($"drag {Games}/CleanKitchenTable/Content/Table/Trash1 {Games}/CleanKitchenTable/Content/Table", "wait 20");
            Assert.Equal(MiniGameID.MsTableCleaning, Manager._playingMiniGame);

            // Together with the earlier 20 seconds, this runs past the round's clock. The round
            // ends with the failure answer, nothing is playing and the game is not marked as
            // passed.
            game.Run("wait 15");
            Assert.Contains("WAVE_MGW_ANSWER_NG", game.Run("look"));
            Assert.Equal(MiniGameID.None, Manager._playingMiniGame);
            Assert.False(Manager.IsPassing(MiniGameID.MsTableCleaning));
        }

        [Fact]
        public void HouseWork_ChainsTheReachedChoresAndPaysEach_NothingToDoBefore()
        {
            var game = EnterHome("Kitchen");
            // With no chore played yet, the button starts nothing and the guide shows the
            // nothing-to-do text.
            game.Run($"click {Games}/HouseWorkButton");
            Assert.False(Manager.IsStartHouseWork);
            Assert.Contains($"{Games}/HouseWorkGuide/Text: {LocalizeManager.LocalizeText("HOUSEWORK_NOTHING_TO_DO")}", game.Run("look"));

            // the chores played from their objects are reached: house work may set them
            game.Run($"click {Games}/HouseWorkGuide", $"click {Rooms}/Kitchen/KitchenDirtyTable", "wait 2");
            ClearTable(game, "CleanKitchenTable");
            game.Run("wait 8", $"click {Rooms}/MiniMap/LivingRoom", "wait 1", $"click {Rooms}/LivingRoom/Table/DirtyTable", "wait 2",
                "click Main/Canvas/CommonUI/Popups/SelectionPopup/Content/Buttons/Table", "wait 1", "click Main/Canvas/CommonUI/DialogueUI", "wait 2");
            ClearTable(game, "CleanTable");
            game.Run("wait 8");
            // The list comes back in this order, which differs from the order the chores were
            // played in.
            Assert.Equal(new[] { MiniGameID.Table, MiniGameID.MsTableCleaning }, Manager.CanSetHouseMiniGames());

            var costs = CostManager.Instance;
            // The amounts are snapshotted before house work starts so that the changes can be
            // checked afterwards.
            var (gold, vitality, ap) = (costs.GetHaveAmount(CostID.Gold), costs.GetHaveAmount(CostID.Vitality), costs.GetHaveAmount(CostID.AP));
            game.Run($"click {Games}/HouseWorkButton", "wait 5");
            Assert.True(Manager.IsStartHouseWork);
            for (int round = 0; round < 2; round++)
            {
                // Each round's table is picked from the game the manager is playing at the time.
                ClearTable(game, Manager._playingMiniGame == MiniGameID.Table ? "CleanTable" : "CleanKitchenTable");
                game.Run("wait 7");
            }
            game.Run("wait 5");

            Assert.False(Manager.IsStartHouseWork);
            // Gold rises once per round, so two rounds pay twice, while vitality and AP fall once
            // for the whole house-work run.
            Assert.Equal(gold + 2 * Manager.HouseWorkMiniGameGold, costs.GetHaveAmount(CostID.Gold));
            Assert.Equal(vitality - MiniGameManager.HouseWorkNeedVitality, costs.GetHaveAmount(CostID.Vitality));
            Assert.Equal(ap - MiniGameManager.NeedAP, costs.GetHaveAmount(CostID.AP));
        }
    }
}
