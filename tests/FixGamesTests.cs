/*
 * Each test starts a fresh play through TestHost.StartPlay, drives it with scripted click, drag,
 * wait and look commands passed to Host.Game.Run, and then reads the game's singletons to judge
 * the result. The elevator and laptop tests reach their mini-game through the Start helpers. The
 * shared state they compare is MiniGameManager's playing ID and passing flag, CostManager's
 * vitality and RepairMiniGameBase's static remaining time. Values are read into locals before a
 * move, so each check compares against the state before the player acted.
 */
using System.Linq;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Hotel.Lobby;
using Obmelia.PlayScene.MiniGame;
using Obmelia.PlayScene.MiniGame.FixLaptop;
using Obmelia.PlayScene.MiniGame.WateringPot;
using UnityEngine;
using Xunit;

namespace Obmelia.Tests
{
    // The repair games (hotel elevator wires, Asami's laptop Wi-Fi) and the plant watering game
    public class FixGamesTests
    {
        const string Games = "Main/Canvas/MiniGames";
        /// <summary>
        /// Plug StartX is dragged to socket EndX, with X the same colour, to connect one wire.
        /// </summary>
        const string Wires = Games + "/FixElevator/Content/Board";

        static MiniGameID Playing => MiniGameManager.Instance._playingMiniGame;
        static int Vitality => CostManager.Instance.GetHaveAmount(CostID.Vitality);
        static bool Passed(MiniGameID id) => MiniGameManager.Instance.IsPassing(id);

        // the HUD's vitality line (it follows the cost's change notice)
        static string Hud(int vitality) => $"Main/Canvas/CommonUI/HUD/Cost/Vitality: {vitality}";

        /// <summary>
        /// From the town map it goes to the hotel lobby and clicks the broken elevator; the waits
        /// let the map and the mini-game open before the caller checks Playing.
        /// </summary>
        static Host.Game StartElevatorRepair()
        {
            var game = TestHost.StartPlay();
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Hotel", "wait 1",
                "click Main/Spots/Hotel/Lobby/StreetElevator/Broken", "wait 2");
            return game;
        }

        [Fact]
        public void BrokenElevator_PlaysFixElevator_AllWiresConnectedFixIt()
        {
            var game = StartElevatorRepair();
            Assert.Equal(MiniGameID.HotelLobby_Elevator, Playing);

            foreach (var color in new[] { "Red", "Blue", "Green", "Yellow" })
                game.Run($"drag {Wires}/Plugs/Start{color} {Wires}/Sockets/End{color}");
            game.Run("wait 8");

            Assert.True(Passed(MiniGameID.HotelLobby_Elevator));
            // Include lets the search find the Elevator even while it is inactive; its broken
            // child being hidden is the visible sign of the repair.
            Assert.False(Object.FindAnyObjectByType<Elevator>(FindObjectsInactive.Include)._brokenElevator.gameObject.activeSelf);
        }

        [Fact]
        public void FixElevator_WrongColourDoesNotConnect_HandingInCostsVitalityAndTime_TimeOutFails()
        {
            var game = StartElevatorRepair();
            var elevator = (PlayScene.MiniGame.FixElevator.FixElevator)MiniGameManager.Instance._miniGames[MiniGameID.HotelLobby_Elevator];
            // A red plug on the blue socket does not match, so no ID is added to ConnectedIDs.
            game.Run($"drag {Wires}/Plugs/StartRed {Wires}/Sockets/EndBlue");
            Assert.Empty(elevator.ConnectedIDs);

            var vitality = Vitality;
            var time = RepairMiniGameBase.RemainTime;
            game.Run($"click {Games}/FixElevator/Content/Complete");
            Assert.Equal(vitality - 1, Vitality);
            Assert.Contains(Hud(vitality - 1), game.Run("look"));
            // Strictly less: the hand-in must have taken more than MissTimeSpend off the remaining
            // time, e.g. from 30 with a spend of 5 it must read under 25.
            Assert.True(RepairMiniGameBase.RemainTime < time - elevator.MissTimeSpend);
            Assert.Equal(MiniGameID.HotelLobby_Elevator, Playing);

            // The timer runs out during this wait, so play ends with the game not passed.
            game.Run("wait 40");
            Assert.Equal(MiniGameID.None, Playing);
            Assert.False(Passed(MiniGameID.HotelLobby_Elevator));
        }

        static FixLaptop Laptop => (FixLaptop)MiniGameManager.Instance._miniGames[MiniGameID.AsamiRoomRedDot__FixLaptop];

        /// <summary>
        /// Path of the key whose ID is that number, looked up anew on every call.
        /// </summary>
        static string Key(int number) => Host.Game.PathOf(Laptop._buttons.First(b => b.ID == number).gameObject);

        static Host.Game StartLaptopRepair()
        {
            var game = TestHost.StartPlay();
            game.Run("click Main/Spots/Home/MiniMap/AsamiRoom", "wait 1", "click Main/Spots/Home/AsamiRoom/Laptop/DirtyLaptop", "wait 5");
            return game;
        }

        [Fact]
        public void DirtyLaptop_PlaysFixLaptop_NumbersInOrderConnectTheWifi()
        {
            var game = StartLaptopRepair();
            Assert.Equal(MiniGameID.AsamiRoomRedDot__FixLaptop, Playing);
            Assert.Contains($"{Key(1)}/Number: 1", game.Run("look"));

            for (int n = 1; n <= 9; n++) game.Run($"click {Key(n)}");
            game.Run("wait 8");

            Assert.True(Passed(MiniGameID.AsamiRoomRedDot__FixLaptop));
            Assert.False(Host.Game.Require("Main/Spots/Home/AsamiRoom/Laptop/DirtyLaptop").activeSelf);
        }

        [Fact]
        public void FixLaptop_WrongNumberCostsVitality_DealsNewNumbersAndReconnects()
        {
            var game = StartLaptopRepair();
            var vitality = Vitality;
            // Skipping 2 makes this a wrong number.
            game.Run($"click {Key(1)}", $"click {Key(3)}");

            Assert.Equal(vitality - 1, Vitality);
            Assert.Contains(Hud(vitality - 1), game.Run("look"));
            Assert.Equal(1, Laptop._missCount);
            Assert.True(Laptop._isConnecting);
            // Once the reconnect ends, the numbers are dealt again starting from 1.
            game.Run("wait 4");
            Assert.False(Laptop._isConnecting);
            Assert.Equal(1, Laptop.GetNextNumber());
            Assert.Contains($"{Key(1)}/Number: 1", game.Run("look"));
            Assert.Equal(MiniGameID.AsamiRoomRedDot__FixLaptop, Playing);
        }

        // The kettle left pouring: the pot fills to the top, the pour stops by itself and the plant is overwatered
        // (the pots that start the game, and the right amount, are in TakaneRoomTests)
        [Fact]
        public void WateringPot_OverflowingStopsByItselfAndFails()
        {
            var game = TestHost.StartPlay();
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Home", "wait 1", "click Main/Spots/Home/MiniMap/SecondFloor", "wait 1",
                "click Main/Spots/Home/SecondFloor/LittlePot", "wait 2", $"click {Games}/WateringPot/Content/Kettle", "wait 3");

            var pot = (WateringPot)MiniGameManager.Instance._miniGames[MiniGameID.Sawako_FurikoshiSatoru];
            // The pour has already stopped: the full pot ended it by itself, and _dieCount stands
            // at 1.
            Assert.False(pot._isWatering);
            Assert.Equal(1, pot._dieCount);
            game.Run("wait 8");
            Assert.Equal(MiniGameID.None, Playing);
            Assert.False(Passed(MiniGameID.Sawako_FurikoshiSatoru));
        }
    }
}
