/*
 * Drives the play scene through the test host's click, drag and wait commands to check the hotel:
 * entering from the town map lands in the lobby sector, the elevator's floor choice switches
 * sectors, and lobby and room objects start mini-games whose clears change the hotel's objects.
 * Each test starts play with TestHost.StartPlay through EnterHotel or RideToRoom. It then reads
 * state straight from the singletons (SpotManager, MiniGameManager, CostManager, PlayDataManager)
 * and from the screens the "look" command returns. The waits give sector changes and mini-game
 * endings time to finish before the asserts read state.
 */
using Obmelia.PlayScene;
using Obmelia.PlayScene.Hotel;
using Obmelia.PlayScene.Hotel.Lobby;
using Obmelia.PlayScene.Hotel.Room;
using Xunit;

namespace Obmelia.Tests
{
    public class HotelTests
    {
        /// <summary>
        /// Scene path of the hotel spot; objects in its sectors are addressed under it, as in
        /// {Spot}/Lobby/ElevatorDoor.
        /// </summary>
        const string Spot = "Main/Spots/Hotel";
        /// <summary>
        /// Path of the elevator's floor-choice content; each floor button is a child named after
        /// its floor, such as Room, BossRoom, Lobby or Kitchen.
        /// </summary>
        const string Elevator = "Main/Canvas/HotelElevator/Content";

        /// <summary>
        /// Looks the hotel up in SpotManager's spot table by SpotID and casts it, so tests can read
        /// its current sector, its sector objects and its elevator UI.
        /// </summary>
        static Hotel Hotel => (Hotel)SpotManager.Instance._spots[SpotID.Hotel];

        // The play scene with the hotel entered from the town map
        static Host.Game EnterHotel()
        {
            var game = TestHost.StartPlay();
            // Runs the town-map steps, then clicks the hotel marker; the one-second wait lets the
            // spot switch finish before callers assert.
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Hotel", "wait 1");
            return game;
        }

        /// <summary>
        /// Enters the hotel, opens the elevator from the lobby and picks the Room floor; the 2 s
        /// wait lets the elevator sector open before its button is clicked, and the 3 s wait covers
        /// the ride.
        /// </summary>
        static Host.Game RideToRoom()
        {
            var game = EnterHotel();
            game.Run($"click {Spot}/Lobby/ElevatorDoor", "wait 2", $"click {Elevator}/Room", "wait 3");
            return game;
        }

        [Fact]
        public void EnteringTheHotel_ShowsTheLobby()
        {
            var game = EnterHotel();

            Assert.Equal(SpotID.Hotel, SpotManager.Instance.CurrentSpot);
            // The lobby is the MainEntrance sector, and its object must be active in the
            // hierarchy, not only marked active.
            Assert.Equal(SectorID.MainEntrance, Hotel.CurrentSector);
            Assert.True(Hotel._sectors[SectorID.MainEntrance].gameObject.activeInHierarchy);
            Assert.Equal("HotelLobby", SpotManager.Instance.Name(SpotID.Hotel));
            // look returns lines of the form path: text, so this checks that the first sector
            // label reads Elevator.
            Assert.Contains("Main/Canvas/SpotUI/Sector1/Label: Elevator", game.Run("look"));
        }

        [Fact]
        public void Elevator_OpensTheFloorChoiceAndGoesToTheChosenFloor()
        {
            var game = EnterHotel();
            game.Run($"click {Spot}/Lobby/ElevatorDoor", "wait 2");
            Assert.Equal(SectorID.Elevator, Hotel.CurrentSector);
            // Reaching the elevator sector shows the floor buttons; the Room button's name text
            // proves the choice UI is open.
            Assert.Contains($"{Elevator}/Room/Name: Room", game.Run("look"));

            game.Run($"click {Elevator}/Room", "wait 3");

            Assert.Equal(SectorID.Room, Hotel.CurrentSector);
            Assert.True(Hotel._sectors[SectorID.Room].gameObject.activeInHierarchy);
            Assert.False(Hotel._sectors[SectorID.Elevator].gameObject.activeInHierarchy);
            // Arriving closes the floor-choice UI, and the chosen sector is also written into the
            // world play data.
            Assert.False(Hotel._hotelElevatorSelectUI.gameObject.activeSelf);
            Assert.Equal(SectorID.Room, PlayDataManager.Instance.World.Sector);
        }

        [Fact]
        public void Elevator_TakesThePlayerToTheBossRoomAndBack()
        {
            var game = EnterHotel();
            // The boss room ride gets an 8 s wait, longer than the 3 s used for Room.
            game.Run($"click {Spot}/Lobby/ElevatorDoor", "wait 2", $"click {Elevator}/BossRoom", "wait 8");
            Assert.Equal(SectorID.BossRoom, Hotel.CurrentSector);
            Assert.True(Hotel._sectors[SectorID.BossRoom].gameObject.activeInHierarchy);
            Assert.Contains("Main/Canvas/SpotUI/SpotName: Hotel - Boss Room", game.Run("look"));

            // The boss room's own elevator door returns to the elevator sector, which reopens the
            // floor choice, as the asserts below check.
            game.Run($"click {Spot}/BossRoom/ElevatorDoor", "wait 3");
            Assert.Equal(SectorID.Elevator, Hotel.CurrentSector);
            Assert.False(Hotel._sectors[SectorID.BossRoom].gameObject.activeInHierarchy);
            Assert.True(Hotel._hotelElevatorSelectUI.gameObject.activeSelf);
        }

        [Fact]
        public void Elevator_RefusesFloorClicksWhileMoving()
        {
            var game = EnterHotel();
            // Room and Lobby are clicked in one Run with no wait between, so the second click
            // lands while the elevator is moving; ending in Room shows it was ignored.
            game.Run($"click {Spot}/Lobby/ElevatorDoor", "wait 2", $"click {Elevator}/Room", $"click {Elevator}/Lobby", "wait 3");

            Assert.Equal(SectorID.Room, Hotel.CurrentSector);
        }

        [Fact]
        public void HotelBed_StartsCleanBedAndIsPutAwayWhenCleared()
        {
            var game = RideToRoom();
            // Vitality is read before the bed click so the start cost can be checked as a
            // difference against HotelWorkNeedVitality.
            var vitality = CostManager.Instance.GetHaveAmount(CostID.Vitality);
            game.Run($"click {Spot}/Room/Bed/Dirty", "wait 2");
            Assert.Equal(MiniGameID.BedCleaning, MiniGameManager.Instance._playingMiniGame);
            Assert.Equal(vitality - MiniGameManager.Instance.HotelWorkNeedVitality, CostManager.Instance.GetHaveAmount(CostID.Vitality));

            // the new blanket goes on only once the trash and the dirty blanket are off the bed
            const string bed = "Main/Canvas/MiniGames/CleanBed/Content";
            game.Run($"drag {bed}/NewBlanket {bed}/Bed/BlanketPlace", "wait 2");
            // The early blanket drop did not end the game.
            Assert.Equal(MiniGameID.BedCleaning, MiniGameManager.Instance._playingMiniGame);
            // Both trashes and the dirty blanket go to the bucket before the new blanket is
            // placed; the 8 s wait covers the clear's ending.
            game.Run($"drag {bed}/Bed/Trash1 {bed}/Bucket", $"drag {bed}/Bed/Trash2 {bed}/Bucket", $"drag {bed}/DirtyBlanket {bed}/Bucket", "wait 2",
                $"drag {bed}/NewBlanket {bed}/Bed/BlanketPlace", "wait 8");

            Assert.True(MiniGameManager.Instance.IsPassing(MiniGameID.BedCleaning));
            // A cleared bed's sprite renderer has no sprite; passing true lets
            // GetComponentInChildren find the bed even on an inactive object.
            Assert.Null(Hotel.GetComponentInChildren<DirtyHotelRoomBed>(true)._spriteRenderer.sprite);
        }

        // the staff room's way opens only once mission A004 is completed (HotelLobby.RefreshTimely), which nothing runs
        [Fact]
        public void StaffRoom_ItsDoorStaysClosed()
        {
            var game = EnterHotel();
            // The host's reply to a click on an inactive object contains "is hidden", so these
            // show that the door and the arrow are not shown.
            Assert.Contains("is hidden", game.Run($"click {Spot}/Lobby/StaffRoomDoor"));
            Assert.Contains("is hidden", game.Run($"click {Spot}/Lobby/StaffRoomArrow"));
            // The closed door can be clicked, but the sector is still MainEntrance after the wait.
            game.Run($"click {Spot}/Lobby/ClosedStaffRoomDoor", "wait 2");
            Assert.Equal(SectorID.MainEntrance, Hotel.CurrentSector);
        }

        [Fact]
        public void HotelBed_RefusedWithoutVitality()
        {
            var game = RideToRoom();
            // Spends the whole current amount, so vitality is zero when the bed is clicked.
            CostManager.Instance.UseCost(CostID.Vitality, CostManager.Instance.GetHaveAmount(CostID.Vitality));
            game.Run($"click {Spot}/Room/Bed/Dirty", "wait 2");

            // With no vitality nothing starts and the bed keeps its dirty sprite.
            Assert.Equal(MiniGameID.None, MiniGameManager.Instance._playingMiniGame);
            Assert.NotNull(Hotel.GetComponentInChildren<DirtyHotelRoomBed>(true)._spriteRenderer.sprite);
        }
    
        [Fact]
        public void LobbyCarrier_StartsCleanCarrierAndIsTidiedWhenCleared()
        {
            var game = EnterHotel();
            game.Run($"click {Spot}/Lobby/Carrier/Messy", "wait 2");
            Assert.Equal(MiniGameID.HotelLobby_Carrier, MiniGameManager.Instance._playingMiniGame);

            const string carrier = "Main/Canvas/HotelMiniGames/CleanCarrier/Content";
            // Red and Blue are dropped on Slot0 in turn, then Blue is moved to Slot1 and Green
            // dropped on Slot2, before the 8 s wait for the clear.
            game.Run($"drag {carrier}/Red {carrier}/Slot0", $"drag {carrier}/Blue {carrier}/Slot0", $"drag {carrier}/Blue {carrier}/Slot1",
                $"drag {carrier}/Green {carrier}/Slot2", "wait 8");

            Assert.True(MiniGameManager.Instance.IsPassing(MiniGameID.HotelLobby_Carrier));
            // Clearing turns off the messy carrier object.
            Assert.False(Hotel.GetComponentInChildren<Carrier>(true)._messyCarrier.gameObject.activeSelf);
        }

        [Fact]
        public void LobbyFlowerGarden_StartsTheBugGameAndBloomsWhenCleared()
        {
            var game = EnterHotel();
            game.Run($"click {Spot}/Lobby/FlowerGarden/Withered", "wait 2");
            Assert.Equal(MiniGameID.Spider, MiniGameManager.Instance._playingMiniGame);

            // Clicks Bug1 to Bug3 one after another; the single wait afterwards lets the clear
            // play out.
            for (int i = 1; i <= 3; i++) game.Run($"click Main/Canvas/MiniGames/ExterminationBug/Content/Bug{i}");
            game.Run("wait 8");

            Assert.True(MiniGameManager.Instance.IsPassing(MiniGameID.Spider));
            // The withered garden object is turned off once the bug game is passed.
            Assert.False(Hotel.GetComponentInChildren<FlowerGarden>(true)._witheredFlowerGarden.gameObject.activeSelf);
        }

        [Fact]
        public void LobbyStreetElevator_TakesThePlayerDownToTheTownMap()
        {
            var game = EnterHotel();
            // The map UI is inactive while in the hotel, so the later assert shows that the street
            // elevator opened it.
            Assert.False(MapUIManager.Instance._mapUI.gameObject.activeInHierarchy);

            game.Run($"click {Spot}/Lobby/StreetElevator/Normal", "wait 1");

            Assert.True(MapUIManager.Instance._mapUI.gameObject.activeInHierarchy);
        }
}
}
