/*
 * Tests for the hotel's pool and kitchen spots, each starting a new play and opening the hotel
 * from the town map through EnterHotel. GoToPool goes on by elevator to the room floor and finds
 * the pool's button in the look output. The tests then check the playing mini-game, the pool
 * objects, the dish washer flag in PlayDataProxy and the hotel marker on the town map.
 */
using Obmelia.PlayScene;
using Obmelia.PlayScene.Hotel;
using Obmelia.PlayScene.Hotel.Kitchen;
using Obmelia.PlayScene.Hotel.Lobby;
using Obmelia.PlayScene.Hotel.Pool;
using Obmelia.PlayScene.Hotel.Room;
using System.Linq;
using Xunit;

namespace Obmelia.Tests
{
    public class HotelPoolRoomTests
    {
        const string Spot = "Main/Spots/Hotel";
        const string Games = "Main/Canvas/MiniGames";

        static Hotel Hotel => (Hotel)SpotManager.Instance._spots[SpotID.Hotel];

        static Host.Game EnterHotel()
        {
            var game = TestHost.StartPlay();
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Hotel", "wait 1");
            return game;
        }

        // Lobby -> elevator -> room floor -> the pool, by the floor's sector button
        static Host.Game GoToPool()
        {
            var game = EnterHotel();
            game.Run($"click {Spot}/Lobby/ElevatorDoor", "wait 2", "click Main/Canvas/HotelElevator/Content/Room", "wait 3");
            var look = game.Run("look");
            // Finds the first look line containing "Label: Pool" and keeps the path before its
            // colon. For example, "X/PoolButton/Label: Pool" gives "X/PoolButton/Label", and the
            // click below goes to "X/PoolButton". If no such line exists, First throws and the
            // test fails.
            var button = look.Split('\n').First(line => line.Contains("Label: Pool")).Split(':')[0];
            game.Run($"click {button.Substring(0, button.LastIndexOf('/'))}", "wait 3");
            return game;
        }

        [Fact]
        public void Pool_IsReachedFromTheRoomFloor()
        {
            GoToPool();
            Assert.Equal(SectorID.Pool, Hotel.CurrentSector);
            Assert.True(Hotel._sectors[SectorID.Pool].gameObject.activeInHierarchy);
        }

        [Fact]
        public void SunBed_WithoutATool_OnlyAlerts()
        {
            var game = GoToPool();
            game.Run($"click {Spot}/Pool/SunBed/Dirty", "wait 2");

            Assert.Equal(MiniGameID.None, MiniGameManager.Instance._playingMiniGame);
            // With no tool, the click starts no mini-game, and the sun bed stays dirty.
            Assert.True(Hotel.GetComponentInChildren<SunBed>(true).CurrentDirty);
        }

        [Fact]
        public void Tube_StartsFillTubeAirAndIsPumpedUp_TheHotelsMapMarkerThenOffersWork()
        {
            var game = GoToPool();
            // The hotel's work bubble is hidden before the tube is pumped.
            Assert.False(((HotelMapSpot)MapUIManager.Instance._spotMarkers[SpotID.Hotel])._hotelWorkBubble.gameObject.activeSelf);
            game.Run($"click {Spot}/Pool/Tube/Messy", "wait 2");
            Assert.Equal(MiniGameID.HotelPool_Beach, MiniGameManager.Instance._playingMiniGame);

            // Four clicks on the pump fill the tube and clear the game.
            for (int i = 0; i < 4; i++) game.Run($"click {Games}/FillTubeAir/Content/Pump");
            game.Run("wait 8");

            Assert.True(MiniGameManager.Instance.IsPassing(MiniGameID.HotelPool_Beach));
            Assert.False(Hotel.GetComponentInChildren<TubeDummy>(true)._messyTubeDummy.gameObject.activeSelf);

            // a hotel job reached, the town map's hotel shows its work bubble from the next time of day
            game.Run("click Main/Canvas/TimeUI/NextTime", "wait 3");
            // Reads through the scenario that plays when the time of day changes. The test then
            // rides back down to the lobby before opening the town map.
            game.ReadScenario();
            game.Run($"click {Spot}/Pool/ElevatorDoor", "wait 2", "click Main/Canvas/HotelElevator/Content/Lobby", "wait 3");
            Assert.Contains("Main/Canvas/MapUI/Hotel/WorkBubble/Text: Work", game.Run(TestHost.TownMap, "look"));
        }

        [Fact]
        public void DishWasher_RunsItsProgramOnceADay()
        {
            var game = EnterHotel();
            game.Run($"click {Spot}/Lobby/ElevatorDoor", "wait 2", "click Main/Canvas/HotelElevator/Content/Kitchen", "wait 3", $"click {Spot}/Kitchen/DishWasher/Opened", "wait 2");
            Assert.Equal(MiniGameID.HotelKitchen_DishWasher, MiniGameManager.Instance._playingMiniGame);

            game.Run($"click {Games}/RunDishWasher/Content/Cover", "wait 15");

            Assert.True(MiniGameManager.Instance.IsPassing(MiniGameID.HotelKitchen_DishWasher));
            // Clearing the run resets PlayDataProxy's NeedDishWasherRun flag, and this is why a
            // second click below starts nothing.
            Assert.False(PlayDataProxy.Instance.NeedDishWasherRun.Value);

            // washed already: the washer only talks
            game.Run($"click {Spot}/Kitchen/DishWasher/Opened", "wait 1");
            Assert.Equal(MiniGameID.None, MiniGameManager.Instance._playingMiniGame);
        }
    }
}
