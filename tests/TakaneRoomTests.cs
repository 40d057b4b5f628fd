/*
 * Drives the home's upper rooms and the toilet through the test host. EnterRoom starts play, opens
 * the home from the town map and picks a room on its mini-map. It then advances time slots until
 * the requested slot, clicking through the dialogue that passing time brings up. Wipe and Water
 * script the two mini-games whose input needs repetition or timing. Playing and Passed read
 * MiniGameManager's running game and pass record. Tests check which mini-game a spot starts at a
 * given time, and what a clear or a failed round changes in the user data, the mission objectives
 * and the visible room objects.
 */
using System.Linq;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Home;
using Obmelia.PlayScene.Home.TakaneRoom;
using Obmelia.PlayScene.MiniGame.SetPoolEnvironment;
using Obmelia.PlayScene.MiniGame.WateringPot;
using Xunit;

namespace Obmelia.Tests
{
    // Takane's room, the second floor hallway and the toilet: reached from the home's mini-map; their objects start
    // HangFrame, the pot games, the floor games and the pool machine's SetPoolEnvironment.
    public class TakaneRoomTests
    {
        /// <summary>
        /// Scene path under which each mini-game's Content root lives.
        /// </summary>
        const string Games = "Main/Canvas/MiniGames";
        const string Rooms = "Main/Spots/Home";
        const string Dialogue = "Main/Canvas/CommonUI/DialogueUI";

        /// <summary>
        /// Reads MiniGameID.None when no game runs; tests check this after a round ends or after a
        /// click starts nothing.
        /// </summary>
        static MiniGameID Playing => MiniGameManager.Instance._playingMiniGame;

        static bool Passed(MiniGameID id) => MiniGameManager.Instance.IsPassing(id);

        /// <summary>
        /// The room is chosen first, then NextTime is clicked until the clock matches the requested
        /// slot, so the Morning default needs no advance and Noon needs one. After each advance,
        /// one scenario step is read and the dialogue is clicked at most 20 times while it stays
        /// visible. That way a time-triggered scene is out of the way before the next NextTime
        /// click. The final assert checks that the chosen room is still current after the time
        /// passed.
        /// </summary>
        static Host.Game EnterRoom(RoomID room, TimeID time = TimeID.Morning)
        {
            var game = TestHost.StartPlay();
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Home", "wait 1", $"click {Rooms}/MiniMap/{room}", "wait 3");
            while (TimeManager.Instance.CurrentTime != time)
            {
                game.Run("click Main/Canvas/TimeUI/NextTime", "wait 2");
                game.ReadScenario(1);
                for (int i = 0; i < 20 && Host.Game.Require(Dialogue).activeInHierarchy; i++) game.Run($"click {Dialogue}", "wait 0.5");
            }
            Assert.Equal(room, HomeManager.Instance.Home.CurrentRoom);
            return game;
        }

        static void Wipe(Host.Game game)
        {
            // Two strokes over each of Dust1 to Dust3, six drags in all. The eight-second wait
            // lets the clear settle before the caller asserts.
            const string floor = Games + "/CleanSecondFloor/Content";
            for (int stroke = 0; stroke < 2; stroke++)
                for (int i = 1; i <= 3; i++) game.Run($"drag {floor}/Towel {floor}/Dust{i}");
            game.Run("wait 8");
        }

        static void Water(Host.Game game)
        {
            // The watering game is looked up under the Sawako_FurikoshiSatoru ID. The kettle is
            // clicked twice, with _needWater / 4 minus one second between the clicks: a _needWater
            // of 20 gives "wait 4", and 10 gives "wait 1.5". InvariantCulture keeps a dot as the
            // decimal separator in the command on any machine culture.
            var pot = (WateringPot)MiniGameManager.Instance._miniGames[MiniGameID.Sawako_FurikoshiSatoru];
            game.Run($"click {Games}/WateringPot/Content/Kettle", $"wait {(pot._needWater / 4f - 1f).ToString(System.Globalization.CultureInfo.InvariantCulture)}",
                $"click {Games}/WateringPot/Content/Kettle", "wait 8");
        }

        [Fact]
        public void UpperRoomsAndToilet_ReachedFromTheMiniMap()
        {
            var game = EnterRoom(RoomID.TakaneRoom);
            Assert.True(Host.Game.Require($"{Rooms}/TakaneRoom/Pot/DryPot").activeInHierarchy);
            game.Run($"click {Rooms}/MiniMap/SecondFloor", "wait 3");
            Assert.True(Host.Game.Require($"{Rooms}/SecondFloor/SecondDirtyFloor").activeInHierarchy);
            game.Run($"click {Rooms}/MiniMap/Toilet", "wait 3");
            Assert.Equal(RoomID.Toilet, HomeManager.Instance.Home.CurrentRoom);
            Assert.True(Host.Game.Require($"{Rooms}/Toilet/PoolMachine").activeInHierarchy);
            // Moving to the toilet deactivates the second floor's root, so only the current room's
            // objects show.
            Assert.False(Host.Game.Require($"{Rooms}/SecondFloor").activeSelf);
        }

        [Fact]
        public void EmptyFrame_HangFramePutsThePresentFrameBack_WrongHookRefused()
        {
            var game = EnterRoom(RoomID.TakaneRoom);
            var frame = Host.Game.Require($"{Rooms}/TakaneRoom/Frame").GetComponent<Frame>();
            // Clicking the empty frame opens a dialogue, and clicking the dialogue starts
            // HangFrame.
            game.Run($"click {Rooms}/TakaneRoom/Frame/EmptyFrame", "wait 1", $"click {Dialogue}", "wait 2");
            Assert.Equal(MiniGameID.TakaneRoom_HangFrame, Playing);

            const string board = Games + "/HangFrame/Content";
            // Frame1 dropped on the present slot is refused, so nothing is attached under that
            // slot's AttachPoint.
            game.Run($"drag {board}/Frame1 {board}/SlotPresent", "wait 1");
            Assert.Equal(0, Host.Game.Require($"{board}/SlotPresent/AttachPoint").transform.childCount);
            // The accepted order is Frame1 past, Frame2 present and Frame3 future; eight seconds
            // lets the clear resolve.
            game.Run($"drag {board}/Frame1 {board}/SlotPast", $"drag {board}/Frame2 {board}/SlotPresent", $"drag {board}/Frame3 {board}/SlotFuture", "wait 8");

            Assert.True(Passed(MiniGameID.TakaneRoom_HangFrame));
            // This clear must not show the text that the SetPoolEnvironment clear shows at the end
            // of this file.
            Assert.DoesNotContain("プールマシンからコインが出てきた！", game.Run("look"));
            Assert.Equal(FrameID.Present, frame.CurrentFrame);
            // The clear also writes through to the present timeline's stage 5 status.
            Assert.True(MultiverseSystem.PresentTimeline.GetStage<PresentStage5Status>().HasRoomFrame);
            // hung in the present: a second click has nothing to do
            game.Run($"click {Rooms}/TakaneRoom/Frame/EmptyFrame", "wait 2");
            Assert.Equal(MiniGameID.None, Playing);
        }

        // the dry pot starts the second floor's games (Dust in the morning, Spider at noon): one game an ID
        [Fact]
        public void DryPot_InTheMorningPlaysDust_ClearWatersTheSunObjective()
        {
            var game = EnterRoom(RoomID.TakaneRoom);
            game.Run($"click {Rooms}/TakaneRoom/Pot/DryPot", "wait 2");
            Assert.Equal(MiniGameID.Dust, Playing);
            Assert.Contains("Oh, you'll look after my pot?", game.Run("look"));
            Wipe(game);

            var mission = PublicDataModel.instance.UserData.CurrentMission;
            Assert.True(Passed(MiniGameID.Dust));
            // The clear completes the mission's XXObjective and marks the pot spot
            // non-interactable in the user data.
            Assert.True(mission.XXObjective.IsCompleted);
            Assert.False(PublicDataModel.instance.UserData.Home[RoomID.TakaneRoom].Spots[SpotID.Pot].Interactable);
            Assert.Contains("It looks much better.", game.Run("look"));
        }

        [Fact]
        public void DryPot_AtNoonPlaysTheBugGame_FailedRoundLeavesTheObjectiveOpen()
        {
            var game = EnterRoom(RoomID.TakaneRoom, TimeID.Noon);
            game.Run($"click {Rooms}/TakaneRoom/Pot/DryPot", "wait 2");
            Assert.Equal(MiniGameID.Spider, Playing);
            // With no input, 35 seconds runs the round out; it ends without a pass and leaves
            // XXObjective open.
            game.Run("wait 35");
            Assert.Equal(MiniGameID.None, Playing);
            Assert.False(PublicDataModel.instance.UserData.CurrentMission.XXObjective.IsCompleted);

            // The pot can still be clicked after the failed round; clicking Bug1 to Bug3 then
            // completes the objective.
            game.Run($"click {Rooms}/TakaneRoom/Pot/DryPot", "wait 4");
            for (int i = 1; i <= 3; i++) game.Run($"click {Games}/ExterminationBug/Content/Bug{i}");
            game.Run("wait 8");
            Assert.True(PublicDataModel.instance.UserData.CurrentMission.XXObjective.IsCompleted);
        }

        [Fact]
        public void DryPot_LostRound_TakaneDoesNotThankThePlayer()
        {
            var game = EnterRoom(RoomID.TakaneRoom, TimeID.Noon);
            game.Run($"click {Rooms}/TakaneRoom/Pot/DryPot", "wait 2", "wait 35");
            Assert.Equal(MiniGameID.None, Playing);
            Assert.DoesNotContain("It looks much better.", game.Run("look"));
        }

        [Fact]
        public void LittlePot_WateredInTheMorning_AsamiTooSleepyAtNoon()
        {
            var game = EnterRoom(RoomID.SecondFloor);
            game.Run($"click {Rooms}/SecondFloor/LittlePot", "wait 2");
            Assert.Equal(MiniGameID.Sawako_FurikoshiSatoru, Playing);
            Water(game);
            Assert.True(Passed(MiniGameID.Sawako_FurikoshiSatoru));
            Assert.False(Host.Game.Require($"{Rooms}/SecondFloor/LittlePot").activeSelf);

            // A second session is entered at noon; clicking the little pot there starts no game
            // and shows the sleepy line.
            var noon = EnterRoom(RoomID.SecondFloor, TimeID.Noon);
            noon.Run($"click {Rooms}/SecondFloor/LittlePot", "wait 2");
            Assert.Equal(MiniGameID.None, Playing);
            Assert.Contains("let me sleep a bit more", noon.Run("look"));
        }

        // the first commit's IDs: Dust (the wiping game, CleanSecondFloor) in the morning, Spider (the bug game) at noon
        [Fact]
        public void SecondDirtyFloor_InTheMorningPlaysDust_AtNoonSpider()
        {
            var game = EnterRoom(RoomID.SecondFloor);
            game.Run($"click {Rooms}/SecondFloor/SecondDirtyFloor", "wait 2");
            Assert.Equal(MiniGameID.Dust, Playing);
            Wipe(game);
            Assert.True(Passed(MiniGameID.Dust));
            Assert.True(PublicDataModel.instance.UserData.CurrentMission.CleanSecondFloorObjective.IsCompleted);
            // After the clear, the floor's SpotObject refuses interaction.
            Assert.False(Host.Game.Require($"{Rooms}/SecondFloor/SecondDirtyFloor").GetComponent<SpotObject>().Interactable);

            var noon = EnterRoom(RoomID.SecondFloor, TimeID.Noon);
            noon.Run($"click {Rooms}/SecondFloor/SecondDirtyFloor", "wait 4");
            Assert.Equal(MiniGameID.Spider, Playing);
            for (int i = 1; i <= 3; i++) noon.Run($"click {Games}/ExterminationBug/Content/Bug{i}");
            noon.Run("wait 8");
            Assert.True(Passed(MiniGameID.Spider));
        }

        [Fact]
        public void Toilet_ShownBeforeItsLightFadesIn()
        {
            var game = EnterRoom(RoomID.TakaneRoom);
            var toilet = Host.Game.Require(Rooms).transform.Find("Toilet").gameObject;
            // A short settle time lets the loop poll in 0.05-second steps. Up to 100 polls, about
            // five seconds, catch the first frame where Toilet is active. The light's alpha must
            // still be under 0.5 at that moment.
            game.SettleSeconds = 0.05f;
            game.Run($"click {Rooms}/MiniMap/Toilet");
            for (int i = 0; i < 100 && !toilet.activeSelf; i++) game.Run("wait 0.05");
            Assert.True(Host.Game.Require($"{Rooms}/Toilet/Light").GetComponent<UnityEngine.SpriteRenderer>().color.a < 0.5f);
        }

        [Fact]
        public void PoolMachine_InTheToiletNavigatesToSetPoolEnvironment()
        {
            var game = EnterRoom(RoomID.Toilet);
            game.Run($"click {Rooms}/Toilet/PoolMachine", "wait 1", $"click {Dialogue}", "wait 2");
            Assert.Equal(MiniGameID.SetPoolEnvironment, Playing);

            var pool = (SetPoolEnvironment)MiniGameManager.Instance._miniGames[MiniGameID.SetPoolEnvironment];
            // A short settle time speeds up the many Plus clicks and is restored to 1 afterwards.
            game.SettleSeconds = 0.05f;
            // For each item, Plus is clicked as many times as its profit value text reads: a text
            // of "3" gives three clicks, and "0" gives none. The keys are copied with ToList
            // before the loop starts.
            foreach (var id in pool._poolEnvironmentItems.Keys.ToList())
                for (int n = int.Parse(pool._profitEnvironmentValueTexts[id].text); n > 0; n--) game.Run($"click {Games}/SetPoolEnvironment/Content/{id}/Plus");
            game.SettleSeconds = 1f;
            game.Run("wait 8");

            Assert.True(Passed(MiniGameID.SetPoolEnvironment));
            Assert.Contains("プールマシンからコインが出てきた！", game.Run("look"));
        }
    }
}
