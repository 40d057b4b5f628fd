/*
 * Tests for the hotel's kitchen and warehouse chores, run through scripted clicks, drags and waits
 * on a game host. RideTo opens the hotel from the town map and takes the lobby elevator to a named
 * floor. StartEvening builds a game that has reached the evening, saves it and loads it back from
 * the title screen. Each test then reads MiniGameManager's playing and passing state and checks
 * which child objects of the Hotel spot are active. The back-room chores need the evening start;
 * the other tests run from a plain new play.
 */
using Obmelia.PlayScene;
using Obmelia.PlayScene.Hotel;
using Obmelia.PlayScene.Hotel.Kitchen;
using Obmelia.PlayScene.Hotel.StaffRoom;
using Obmelia.PlayScene.Hotel.Warehouse;
using Obmelia.PlayScene.MiniGame.EnterPassword;
using Xunit;

namespace Obmelia.Tests
{
    public class HotelKitchenWarehouseTests
    {
        const string Spot = "Main/Spots/Hotel";
        const string Elevator = "Main/Canvas/HotelElevator/Content";
        const string Games = "Main/Canvas/MiniGames";

        /// <summary>
        /// Looks up the hotel spot in SpotManager's spot table and casts it, so every test reads
        /// the live scene objects through the same Hotel instance.
        /// </summary>
        static Hotel Hotel => (Hotel)SpotManager.Instance._spots[SpotID.Hotel];

        /// <summary>
        /// The wait after the floor button defaults to three seconds; the warehouse tests pass
        /// five.
        /// </summary>
        static Host.Game RideTo(Host.Game game, string floor, float wait = 3)
        {
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Hotel", "wait 1",
                $"click {Spot}/Lobby/ElevatorDoor", "wait 2", $"click {Elevator}/{floor}", $"wait {wait}");
            return game;
        }

        // A game saved in the evening and loaded from the title: the back-room chores are waiting
        static Host.Game StartEvening()
        {
            const string ui = "Main/Canvas/CommonUI";
            var path = TestHost.NewDataPath();
            var game = TestHost.Start(path);
            game.Run("key Return", "wait 6", "click Title/Canvas/Menu/NewGame", "type Title/Canvas/Popups/InputNamePopup/Panel/NameField Yuki",
                "click Title/Canvas/Popups/InputNamePopup/Panel/Submit", "wait 3");
            // Advances the time of day at most six times and stops as soon as the clock reads
            // Evening. The inner loop presses Return up to thirty times while a scenario is still
            // playing, so dialogue cannot block the next NextTime click. If evening is never
            // reached, the assert after the reload fails.
            for (int i = 0; i < 6 && TimeManager.Instance.CurrentTime != TimeID.Evening; i++)
            {
                game.Run("click Main/Canvas/TimeUI/NextTime", "wait 2");
                for (int j = 0; j < 30 && ScenarioManager.Instance.IsPlaying; j++) game.Run("key Return", "wait 0.5");
                game.Run("wait 1");
            }
            // Saves into Slot1. The host is then restarted on the same data path, and Slot1 is
            // loaded from the title screen, so the test continues from the saved evening game.
            game.Run($"click {ui}/HUD/SettingButton", $"click {ui}/SettingUI/Save", $"click {ui}/SaveUI/Panel/Slot1");
            game = TestHost.Start(path);
            game.Run("key Return", "wait 6", "click Title/Canvas/Menu/LoadGame", "click Title/Canvas/LoadUI/Panel/Slot1", "wait 3");
            Assert.Equal(TimeID.Evening, TimeManager.Instance.CurrentTime);
            return game;
        }

        [Fact]
        public void Warehouse_PasswordThenLadderCleanAndBulb()
        {
            var game = RideTo(StartEvening(), "Warehouse", 5);
            Assert.Equal(SectorID.Warehouse, Hotel.CurrentSector);
            const string room = Spot + "/Warehouse";

            // the ladder waits behind the locked keypad
            game.Run($"click {room}/Ladder/Fallen", "wait 2");
            // Before the keypad is cleared, a click on the fallen ladder starts no mini-game.
            Assert.Equal(MiniGameID.None, MiniGameManager.Instance._playingMiniGame);

            const string keypad = Games + "/EnterPassword/Content";
            game.Run($"click {room}/PasswordPlate/Red", "wait 2");
            var password = (EnterPassword)MiniGameManager.Instance._miniGames[MiniGameID.Maintenance];
            // The key differs from the code's first digit, so a run of presses on it can never
            // match the code. For example, a code starting with 0 gives key 1, and any other code
            // gives key 0.
            var wrong = password._correctPassword[0] == '0' ? "1" : "0";
            for (int i = 0; i < 6; i++) game.Run($"click {keypad}/Key{wrong}");
            game.Run("wait 1");
            Assert.Contains($"{keypad}/Wrong/Text: WRONG", game.Run("look"));
            game.Run($"click {keypad}/Wrong", "wait 1");
            // Dismissing the WRONG panel empties the typed entry, so the correct digits below are
            // typed from the start.
            Assert.Equal("", password._password);
            foreach (var digit in password._correctPassword) game.Run($"click {keypad}/Key{digit}");
            // the right code opens the OK panel: the game is not cleared until it is clicked
            game.Run("wait 2");
            Assert.False(MiniGameManager.Instance.IsPassing(MiniGameID.Maintenance));
            Assert.Contains($"{keypad}/Correct/Text: OK", game.Run("look"));
            game.Run($"click {keypad}/Correct", "wait 8");
            Assert.True(MiniGameManager.Instance.IsPassing(MiniGameID.Maintenance));
            // Clearing the keypad hides the red password plate, and the ladder click that follows
            // now starts the clean-up game.
            Assert.False(Hotel.GetComponentInChildren<RedPasswordPlate>(true).gameObject.activeSelf);

            const string clean = Games + "/CleanWarehouse/Content";
            game.Run($"click {room}/Ladder/Fallen", "wait 2");
            Assert.Equal(MiniGameID.HotelWarehouse_Clean, MiniGameManager.Instance._playingMiniGame);
            // Drags Trash1, Trash2 and Trash3 into the box; clearing them shows the standing
            // ladder.
            for (int i = 1; i <= 3; i++) game.Run($"drag {clean}/Junk/Trash{i} {clean}/Box");
            game.Run("wait 8");
            Assert.True(MiniGameManager.Instance.IsPassing(MiniGameID.HotelWarehouse_Clean));
            Assert.True(Hotel.GetComponentInChildren<NormalLadder>(true).gameObject.activeSelf);

            // a bulb screwed into a socket of another size is used up: the round runs out on its clock
            const string bulbs = Games + "/FixBulb/Content";
            game.Run($"click {room}/Bulb/Broken", "wait 2");
            Assert.Equal(MiniGameID.HotelWarehouse_Bulb, MiniGameManager.Instance._playingMiniGame);
            // Here BigBulb1 goes into Socket3 and SmallBulb3 into Socket1, so two bulbs are placed
            // wrongly. The thirty-second wait lets the round time out, leaving no mini-game
            // playing and the bulb game not passed.
            game.Run($"click {bulbs}/BigBulb1", $"click {bulbs}/Socket3", $"click {bulbs}/BigBulb2", $"click {bulbs}/Socket2",
                $"click {bulbs}/SmallBulb3", $"click {bulbs}/Socket1", $"click {bulbs}/SmallBulb4", $"click {bulbs}/Socket4", "wait 30");
            Assert.Equal(MiniGameID.None, MiniGameManager.Instance._playingMiniGame);
            Assert.False(MiniGameManager.Instance.IsPassing(MiniGameID.HotelWarehouse_Bulb));

            game.Run($"click {room}/Bulb/Broken", "wait 2");
            // Each bulb goes into the socket with its own number, and the round passes within the
            // shorter wait.
            game.Run($"click {bulbs}/BigBulb1", $"click {bulbs}/Socket1", $"click {bulbs}/BigBulb2", $"click {bulbs}/Socket2",
                $"click {bulbs}/SmallBulb3", $"click {bulbs}/Socket3", $"click {bulbs}/SmallBulb4", $"click {bulbs}/Socket4", "wait 8");
            Assert.True(MiniGameManager.Instance.IsPassing(MiniGameID.HotelWarehouse_Bulb));
            Assert.True(Hotel.GetComponentInChildren<NormalBulb>(true).gameObject.activeSelf);
        }

        [Fact]
        public void BackRoomChores_WaitForTheEvening()
        {
            // A plain new play that never reached the evening, in contrast to StartEvening.
            var game = RideTo(TestHost.StartPlay(), "Warehouse", 5);
            Assert.Equal(SectorID.Warehouse, Hotel.CurrentSector);
            Assert.False(Hotel.GetComponentInChildren<RedPasswordPlate>(true).gameObject.activeSelf);
            Assert.False(Hotel.GetComponentInChildren<EmptyCoffeeMachine>(true).gameObject.activeSelf);
        }

        [Fact]
        public void KitchenPan_StartsTurnOffHotelBurnerAndIsPutAwayWhenCleared()
        {
            var game = RideTo(TestHost.StartPlay(), "Kitchen");
            Assert.Equal(SectorID.Kitchen, Hotel.CurrentSector);

            game.Run($"click {Spot}/Kitchen/Pan/Dirty", "wait 2");
            // Clicking the dirty pan starts the mini-game listed as NullID.
            Assert.Equal(MiniGameID.NullID, MiniGameManager.Instance._playingMiniGame);
            // the fan only turns on once the gas is off
            game.Run($"click {Games}/TurnOffHotelBurner/Content/Ventilation", "wait 1");
            // Ventilation clicked while the valve is still open does not pass the game. The
            // valve-then-ventilation order below does.
            Assert.False(MiniGameManager.Instance.IsPassing(MiniGameID.NullID));
            game.Run($"click {Games}/TurnOffHotelBurner/Content/Valve", $"click {Games}/TurnOffHotelBurner/Content/Ventilation", "wait 8");

            Assert.True(MiniGameManager.Instance.IsPassing(MiniGameID.NullID));
            var pan = Hotel.GetComponentInChildren<HotelPan>(true);
            Assert.False(pan._dirtyHotelPan.gameObject.activeSelf);
            Assert.True(pan._normalHotelPan.gameObject.activeSelf);
        }

        [Fact]
        public void KitchenRefrigerator_StartsSortHotelRefrigeratorAndIsClosedWhenCleared()
        {
            var game = RideTo(TestHost.StartPlay(), "Kitchen");
            game.Run($"click {Spot}/Kitchen/Refrigerator/Opened", "wait 2");
            Assert.Equal(MiniGameID.Alcohol, MiniGameManager.Instance._playingMiniGame);

            const string shelf = Games + "/SortHotelRefrigerator/Content/Shelf";
            // Drags Drink1 onto Drink4, Drink2 onto Drink5 and Drink3 onto Drink6.
            for (int i = 1; i <= 3; i++) game.Run($"drag {shelf}/Drink{i} {shelf}/Drink{i + 3}");
            game.Run("wait 8");

            Assert.True(MiniGameManager.Instance.IsPassing(MiniGameID.Alcohol));
            var refrigerator = Hotel.GetComponentInChildren<HotelRefrigerator>(true);
            Assert.False(refrigerator.NeedClean);
            Assert.True(refrigerator._normalHotelRefrigerator.gameObject.activeSelf);
            // Besides the closed refrigerator, the test checks that _20Hotel's _cloth object is
            // active after the clear.
            Assert.True(Hotel._20Hotel._cloth.gameObject.activeSelf);
        }
    }
}
