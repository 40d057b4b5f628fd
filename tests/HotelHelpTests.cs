using Obmelia.PlayScene;
using Obmelia.PlayScene.Mission;
using Xunit;

namespace Obmelia.Tests
{
    // Hotel help (two hotel mini-games counted) and the daily hotel help (talks with the staff, daily reward)
    public class HotelHelpTests
    {
        const string Next = "click Main/Canvas/TimeUI/NextTime";
        const string Spot = "Main/Spots/Hotel";

        /// <summary>
        /// Plays a scenario line by line: each line is shown for half a second, its screen is added
        /// to _shown, and Return moves on. Asserting on _shown instead of one last look catches
        /// text that was on screen only in passing.
        /// </summary>
        static void Read(Host.Game game, int lines)
        {
            for (int i = 0; i < lines; i++) { game.Run("wait 0.5"); _shown += Host.Game.Look(); game.Run("key Return"); }
            game.Run("wait 2");
        }

        // a new game: the player goes to the hotel; entering its lobby from the map starts the hotel help missions
        // (HotelLobby.Enter -> RefreshDaily)
        static Host.Game StartHelp()
        {
            var game = TestHost.StartPlay();
            // _shown is static and shared by the tests of this class, so each game starts it
            // empty. Otherwise text read by an earlier test could satisfy a Contains.
            _shown = "";
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Hotel", "wait 2");
            return game;
        }

        // what the scenes read so far showed
        static string _shown = "";

        /// <summary>
        /// The failure message shows both mission states and the current screen, with newlines
        /// turned into " | " to keep it on one line.
        /// </summary>
        static string State(Host.Game game) =>
            $"help {MissionManager.GetState(MissionID.Hotel_Help)} daily {MissionManager.GetState(MissionID.Hotel_Daily_Help)} :: " + game.Run("look").Replace("\n", " | ");

        [Fact]
        public void HotelHelp_TwoHotelMiniGamesCleared_CompleteItAndPlayEndHotelHelp()
        {
            var game = StartHelp();
            Assert.True(MissionManager.GetState(MissionID.Hotel_Help) == MissionState.Activated, State(game));
            game.Run(Next, "wait 2");
            Read(game, 16);
            // Entering the lobby only activates the mission. It runs once the time moves on and
            // the 16 lines of its opening are read.
            Assert.True(MissionManager.GetState(MissionID.Hotel_Help) == MissionState.Running, State(game));
            Assert.Contains("The hotel is short of hands today", _shown);
            game.Run("click Main/Canvas/CommonUI/HUD/BottomBar/Panel/Mission", "wait 1", "click Main/Canvas/MissionUI/Panel/Tabs/Hotel_HelpTab", "wait 1", "click Main/Canvas/MissionUI/Dim", "wait 1");

            game.Run($"click {Spot}/Lobby/Carrier/Messy", "wait 2");
            const string carrier = "Main/Canvas/HotelMiniGames/CleanCarrier/Content";
            game.Run($"drag {carrier}/Red {carrier}/Slot0", $"drag {carrier}/Blue {carrier}/Slot0", $"drag {carrier}/Blue {carrier}/Slot1",
                $"drag {carrier}/Green {carrier}/Slot2", "wait 8");
            var help = (MissionBase)MissionManager.Instance.GetMission(MissionID.Hotel_Help);
            // One of the two counted mini-games is cleared, so the process stands at 1.
            Assert.True(help.DTO.MissionProcess == 1, State(game));

            // Taken before the dish washer, whose clearing completes the mission and pays its 2000
            // gold.
            int gold = CostManager.Instance.GetHaveAmount(CostID.Gold);
            game.Run($"click {Spot}/Lobby/ElevatorDoor", "wait 2", "click Main/Canvas/HotelElevator/Content/Kitchen", "wait 3", $"click {Spot}/Kitchen/DishWasher/Opened", "wait 2");
            game.Run("click Main/Canvas/MiniGames/RunDishWasher/Content/Cover", "wait 15");
            Assert.Contains("RewardPopup/Panel/Content/Slots/RewardSlotPrefab(Clone)/Amount: 2000", Host.Game.Look());   // the popup shows its reward
            game.Run("click Main/Canvas/RewardPopup/Panel/Content/Close", "wait 1");
            Read(game, 4);

            Assert.True(MissionManager.GetState(MissionID.Hotel_Help) == MissionState.Rewarded, State(game));
            Assert.Equal(EventState.Complete, EventManager.LoadState(EventID.HotelHelpMain));
            Assert.Equal(gold + 2000, CostManager.Instance.GetHaveAmount(CostID.Gold));   // the reward the popup showed
        }
    
        // the daily help plays when the player talks to the staff: a "no" to the question lets the time go on, and the staff
        // asks again at the next talk; the next day it is asked and paid again
        [Fact]
        public void DailyHelp_TheStaffAsks_NoThenYesAndTheTalks_GiveTheDailyGold_AgainTheNextDay()
        {
            var game = StartHelp();
            Assert.True(MissionManager.GetState(MissionID.Hotel_Daily_Help) == MissionState.Activated, State(game));
            game.Run(Next, "wait 2");
            Read(game, 16);
            // The question comes only from talking to the staff, so the opening has not shown it.
            Assert.DoesNotContain("SimpleU_Panel/Text", Host.Game.Look());

            game.Run($"click {Spot}/Lobby/HotelStaff", "wait 1");
            Read(game, 12);
            Assert.Contains("SimpleU_Panel/Text: 需要協助清掃嗎？", Host.Game.Look());
            // Kept to show that the "No" left the next-time button working: the time after it must
            // differ.
            var time = TimeManager.Instance.CurrentTime;
            game.Run("click Main/Canvas/SimpleU_Panel/No", "wait 1", Next, "wait 2");
            Read(game, 8);
            Assert.NotEqual(time, TimeManager.Instance.CurrentTime);
            game.Run($"click {Spot}/Lobby/HotelStaff", "wait 1");
            // Read after the staff click reopens the question but before the yes, so the daily
            // reward is the only change.
            int gold = CostManager.Instance.GetHaveAmount(CostID.Gold);
            Help(game);
            Assert.Equal(gold + 2000, CostManager.Instance.GetHaveAmount(CostID.Gold));

            // with no help talk waiting the staff only says they are busy
            Assert.Contains(LocalizeManager.LocalizeText("HotelStaff.Busy"), game.Run($"click {Spot}/Lobby/HotelStaff", "look"));
            // The busy talk pays nothing.
            Assert.Equal(gold + 2000, CostManager.Instance.GetHaveAmount(CostID.Gold));

            // the next day the staff asks again and pays again (HotelLobby.RefreshDaily)
            game.Sleep();
            game.Run($"click {Spot}/Lobby/HotelStaff", "wait 1");
            Read(game, 12);
            Assert.Contains("SimpleU_Panel/Text: 需要協助清掃嗎？", Host.Game.Look());
            Help(game);
            // Two daily rewards of 2000 each: gold + 2000 + 2000.
            Assert.Equal(gold + 4000, CostManager.Instance.GetHaveAmount(CostID.Gold));
        }

        // a yes to the staff's question, the three talks and the reward
        static void Help(Host.Game game)
        {
            game.Run("click Main/Canvas/SimpleU_Panel/Yes", "wait 1", "click Main/Canvas/QuestPanel/Next", "wait 1");
            for (int talk = 0; talk < 3; talk++)
            {
                game.Run($"click {Spot}/Lobby/HotelStaff", "wait 1");
                Read(game, 6);
            }
            game.ReadScenario(); // the hotel help's line over the reward
            game.Run("click Main/Canvas/RewardPopup/Panel/Content/Close", "wait 1");
            Assert.True(MissionManager.GetState(MissionID.Hotel_Daily_Help) == MissionState.Rewarded, State(game));
        }
    }
}
