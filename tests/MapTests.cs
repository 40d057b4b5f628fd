/*
 * These tests drive the play scene through the test host's command strings and check the town map,
 * spot changes and Home's room changes against the singleton managers' fields. Each test starts a
 * fresh session with TestHost.StartPlay and sends clicks and waits through the returned game.
 * Results are read both from Game.Look's text dump of the screen and from manager fields such as
 * SpotManager's spot table. The helper properties look their target up again on every read, so
 * they always show the state after the latest commands. Subscriptions to SpotManager's events
 * record the IDs it reports, so a test can tell a real change from a click that changed nothing.
 */
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.Host;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Home;
using UnityEngine;
using Xunit;

namespace Obmelia.Tests
{
    public class MapTests
    {
        /// <summary>
        /// Map markers are children named after their SpotID, so interpolating an enum value such
        /// as {spot} gives its path, for example "Main/Canvas/MapUI/Beach".
        /// </summary>
        const string MapUI = "Main/Canvas/MapUI";

        // The game starts at home
        static Host.Game EnterHome() => TestHost.StartPlay();

        /// <summary>
        /// The cast throws InvalidCastException if the Home entry is not a Home, and the indexer
        /// throws if the table has no Home key.
        /// </summary>
        static Home Home => (Home)SpotManager.Instance._spots[SpotID.Home];
        static GameObject MapWindow => MapUIManager.Instance._mapUI.gameObject;
        /// <summary>
        /// This lists the keys of spots whose own GameObject is active (activeSelf, not
        /// activeInHierarchy), in the dictionary's order. Tests compare it with one-element arrays,
        /// so they check that exactly one spot is shown.
        /// </summary>
        static SpotID[] Shown => SpotManager.Instance._spots.Where(pair => pair.Value.gameObject.activeSelf).Select(pair => pair.Key).ToArray();

        [Fact]
        public void Map_StartsAtHome_ItsOwnMarkerChangesNothing_AnotherMarkerEntersThatSpotAlone()
        {
            var game = TestHost.StartPlay();
            Assert.Equal(new[] { SpotID.Home }, Shown);
            Assert.Contains("Main/Canvas/SpotUI/SpotName: Home - Asami's Room", Game.Look());
            // None stays in place until the enter event fires, so an unchanged value after a click
            // proves that no spot was entered.
            SpotID entered = SpotID.None;
            SpotManager.Instance._onSpotEnter.Subscribe(id => entered = id);

            game.Run(TestHost.TownMap);
            Assert.True(MapWindow.activeSelf);
            Assert.Contains($"{MapUI}/ConvenienceStore/Bubble/Name: Convenience Store\n", Game.Look());
            // Clicking the marker of the spot already shown closes the map without raising the
            // enter event, and the spot stays Home.
            game.Run($"click {MapUI}/Home", "wait 1");
            Assert.Equal(SpotID.None, entered);
            Assert.False(MapWindow.activeSelf);
            Assert.Equal(SpotID.Home, SpotManager.Instance.CurrentSpot);
            Assert.True(Home._rooms[RoomID.LivingRoom].gameObject.activeInHierarchy);

            // The wait of 2 lets the spot transition finish before the enter event and the shown
            // set are checked.
            game.Run(TestHost.TownMap, $"click {MapUI}/Hotel", "wait 2");
            Assert.Equal(SpotID.Hotel, entered);
            Assert.Equal(new[] { SpotID.Hotel }, Shown);
            Assert.Contains("Main/Canvas/SpotUI/SpotName: Hotel - Lobby", Game.Look());
            Assert.DoesNotContain("Main/Spots/Home/", Game.Look());
            // A click on an object under an inactive spot is refused, and Run's output says that
            // it is hidden.
            Assert.Contains("is hidden", game.Run("click Main/Spots/Home/MiniMap/Kitchen"));
        }

        [Fact]
        public void TownArrows_OpenTheTownMap_MiosHomeLeadsToTheLighthouse()
        {
            var game = TestHost.StartPlay();
            PlayerPrefs.SetInt(Obmelia.PlayScene.Beach.FishingSector.PlayerPrefsKey.FishingTutorial, 1);
            // Each tuple pairs a spot with its expected title. Titles containing " - " also carry
            // the room or sector name.
            foreach (var (spot, name) in new[] { (SpotID.ConvenienceStore, "Convenience Store - Store"), (SpotID.Beach, "Beach"), (SpotID.Shrine, "Shrine - Main") })
            {
                game.Run(TestHost.TownMap, $"click {MapUI}/{spot}", "wait 3");
                game.ReadScenario();
                Assert.Contains($"Main/Canvas/SpotUI/SpotName: {name}\n", Game.Look());
                // Single throws unless the spot has exactly one MovePoint named TownMovePoint,
                // inactive ones included in the search.
                var arrow = SpotManager.Instance._spots[spot].GetComponentsInChildren<MovePoint>().Single(point => point.name == "TownMovePoint");
                game.Run($"click {Game.PathOf(arrow.gameObject)}", "wait 1");
                Assert.True(MapWindow.activeSelf);
                // The arrow opens the map over the spot it left, and that spot stays the only
                // active one.
                Assert.Equal(new[] { spot }, Shown);
            }

            game.ReadScenario(); // the shrine's wish line covers the map until read
            // Unlike the other spots' arrows, the TownMovePoint in this room leads into the
            // lighthouse instead of opening the map.
            game.Run($"click {MapUI}/MioHome", "wait 3", "click Main/Spots/MioHome/MioRoom/TownMovePoint", "wait 3");
            Assert.Equal(SpotID.LightHouse, SpotManager.Instance.CurrentSpot);
            Assert.Equal(new[] { SpotID.LightHouse }, Shown);
            Assert.False(SpotManager.Instance.IsEnteringSpot); // the arrow's shortcut into another spot is over
        }

        // coming home from town after the second floor (three ways out) to the living room (two): the room's objects show
        [Fact]
        public void ComingHome_AfterARoomWithMoreWays_ShowsTheRoomsObjects()
        {
            var game = TestHost.StartPlay();
            // The second floor is entered first so that the return home lands in the living room
            // after a room with a different number of exits.
            game.Run("click Main/Spots/Home/MiniMap/SecondFloor", "wait 1", TestHost.TownMap, $"click {MapUI}/Beach", "wait 3",
                "click Main/Spots/Beach/MainSector/TownMovePoint", "wait 1", $"click {MapUI}/Home", "wait 3");
            Assert.Equal(RoomID.LivingRoom, Home.CurrentRoom);
            Assert.True(Game.Require("Main/Spots/Home/LivingRoom/TownDoor").activeInHierarchy);
        }

        [Fact]
        public void EnteringHome_ShowsItsFirstRoomAndTheSpotTitle()
        {
            var game = EnterHome();

            Assert.Equal(RoomID.AsamiRoom, Home.CurrentRoom);
            Assert.True(Home._rooms[RoomID.AsamiRoom].gameObject.activeSelf);
            Assert.Equal("Home - Asami's Room", SpotUIManager.Instance._spotNameText.text);
            Assert.Contains("Asami's Room", game.Run("look"));
        }

        [Fact]
        public void MiniMapRoom_ChangesTheRoomAndNotifies_ItsDoorLeadsBack()
        {
            var game = EnterHome();
            // The sentinel -1 marks "not notified yet", because sector IDs arrive as ints.
            int changed = -1;
            SpotManager.Instance._onSectorChangeEnd.Subscribe(id => changed = id);

            game.Run("click Main/Spots/Home/MiniMap/BathRoom", "wait 1");

            // The sector event and CurrentSector carry the RoomID cast to int, so Home's rooms act
            // as its sectors.
            Assert.Equal((int)RoomID.BathRoom, changed);
            Assert.Equal(RoomID.BathRoom, Home.CurrentRoom);
            Assert.Equal(RoomID.AsamiRoom, Home.PrevRoom);
            Assert.Equal((int)RoomID.BathRoom, SpotManager.Instance.CurrentSector);
            Assert.True(Home._rooms[RoomID.BathRoom].gameObject.activeSelf);
            Assert.False(Home._rooms[RoomID.AsamiRoom].gameObject.activeSelf);
            Assert.Equal("Home - Bathroom", SpotUIManager.Instance._spotNameText.text);

            // The bathroom door leads to the living room and not back to PrevRoom, which was
            // Asami's room.
            game.Run("click Main/Spots/Home/BathRoom/Door", "wait 1");
            Assert.Equal(RoomID.LivingRoom, Home.CurrentRoom);
            Assert.Equal((int)RoomID.LivingRoom, changed);
        }

        [Fact]
        public void TimePassing_SwapsTheRoomVisuals_ItsStoryLineCoversTheMiniMap()
        {
            var game = EnterHome();
            // Passing true to GetComponentInChildren also searches inactive children.
            var window = Home._rooms[RoomID.AsamiRoom].GetComponentInChildren<TimelyRefresh>(true);
            var before = TimeManager.Instance.CurrentTime;

            game.Run("click Main/Canvas/TimeUI/NextTime", "wait 1");
            // While the time step's story line is shown, a minimap click is reported as blocked
            // and the room stays the same.
            Assert.Contains("blocked", game.Run("click Main/Spots/Home/MiniMap/BathRoom")); // the message window takes the pointer
            Assert.Equal(RoomID.AsamiRoom, Home.CurrentRoom);
            game.ReadScenario();

            Assert.NotEqual(before, TimeManager.Instance.CurrentTime);
            // The window's sprite name is "Window" followed by the current TimeID's name.
            Assert.Equal("Window" + TimeManager.Instance.CurrentTime, window._spriteRenderer.sprite.name);
        }

        static Spot Store => SpotManager.Instance._spots[SpotID.ConvenienceStore];

        [Fact]
        public void Map_EntersTheStoreAndLeavesItForHome()
        {
            var game = TestHost.StartPlay();
            game.Run(TestHost.TownMap, $"click {MapUI}/ConvenienceStore", "wait 1");

            Assert.Equal(SpotID.ConvenienceStore, SpotManager.Instance.CurrentSpot);
            Assert.True(Store.gameObject.activeSelf);
            Assert.True(Store.transform.Find("MainSector").gameObject.activeSelf);
            Assert.False(MapWindow.activeSelf);
            Assert.Equal("Convenience Store - Store", SpotUIManager.Instance._spotNameText.text);
            // The store shows no sector buttons at all.
            Assert.All(SpotUIManager.Instance._sectorButtons, button => Assert.False(button.gameObject.activeSelf));
            // The Visited flag set on entry is what later keeps this spot open at night.
            Assert.True(DataRepositoryManager.Instance.GetSpotData(SpotID.ConvenienceStore).Visited);

            game.Run(TestHost.TownMap, $"click {MapUI}/Home", "wait 1");
            Assert.Equal(SpotID.Home, SpotManager.Instance.CurrentSpot);
            Assert.False(Store.gameObject.activeSelf);
        }

        [Fact]
        public void Map_RefusesANewSpotAtNightAndSaysWhy_TheAlertBlocksRoomMoves()
        {
            var game = TestHost.StartPlay();
            // The store is visited first so that it counts as visited once night comes.
            game.Run(TestHost.TownMap, $"click {MapUI}/ConvenienceStore", "wait 1", TestHost.TownMap, $"click {MapUI}/Home", "wait 1");
            // This advances at most 6 times and stops as soon as the time is Night.
            // ReadScenario(1) clears any line that a step shows, and if Night is never reached the
            // check below fails.
            for (int i = 0; i < 6 && TimeManager.Instance.CurrentTime != TimeID.Night; i++) { game.Run("click Main/Canvas/TimeUI/NextTime", "wait 1"); game.ReadScenario(1); }
            game.Run(TestHost.TownMap, $"click {MapUI}/Beach", "wait 1");

            Assert.Equal(TimeID.Night, TimeManager.Instance.CurrentTime);
            Assert.NotEqual(SpotID.Beach, SpotManager.Instance.CurrentSpot);
            // An unvisited spot is refused at night and an alert with the reason stays on screen.
            Assert.Contains("too late", Game.Look());
            // while the alert stands, a room's door leads nowhere
            Assert.Equal(RoomID.LivingRoom, Home.CurrentRoom);
            game.Run("click Main/Spots/Home/LivingRoom/BathRoomDoor", "wait 1");
            Assert.Equal(RoomID.LivingRoom, Home.CurrentRoom);

            // a spot visited before stays open at night
            game.Run("click Main/Canvas/CommonUI/Popups/Button1Popup/Content/Button", "wait 1");
            // The popup button closes the alert while the map stays open, so the marker can be
            // clicked again without reopening the map.
            Assert.False(PopupManager.Instance.IsOpened);
            Assert.DoesNotContain("too late", Game.Look());
            game.Run($"click {MapUI}/ConvenienceStore", "wait 1");
            Assert.Equal(SpotID.ConvenienceStore, SpotManager.Instance.CurrentSpot);
        }

        [Fact]
        public void TimePassing_SwapsTheMapSpotSprites()
        {
            var game = TestHost.StartPlay();
            // The marker is cast to MapSpot to reach its renderer and its Sprite property.
            var marker = (MapSpot)MapUIManager.Instance._spotMarkers[SpotID.ConvenienceStore];
            var before = marker._spriteRenderer.sprite.name;

            game.Run("click Main/Canvas/TimeUI/NextTime", "wait 1");
            game.ReadScenario();

            Assert.NotEqual(before, marker._spriteRenderer.sprite.name);
            // After the change, the renderer shows exactly the sprite that the marker's Sprite
            // property returns.
            Assert.Equal(marker.Sprite, marker._spriteRenderer.sprite);
        }
        static Spot Beach => SpotManager.Instance._spots[SpotID.Beach];

        /// <summary>
        /// This enters the beach through the map without setting the fishing tutorial key.
        /// </summary>
        static Host.Game EnterBeach()
        {
            var game = TestHost.StartPlay();
            game.Run(TestHost.TownMap, $"click {MapUI}/Beach", "wait 1");
            return game;
        }

        [Fact]
        public void Beach_SectorButtonMovesToTheFishingSector()
        {
            var game = EnterBeach();
            Assert.Equal(SpotID.Beach, SpotManager.Instance.CurrentSpot);
            Assert.True(Beach.transform.Find("MainSector").gameObject.activeSelf);
            int changed = -1;
            SpotManager.Instance._onSectorChangeEnd.Subscribe(id => changed = id);

            // The first sector button leads to SideA, the fishing sector.
            game.Run("click Main/Canvas/SpotUI/Sector1", "wait 2");
            // Three Next clicks page through the tutorial that opens on this entry.
            for (int page = 0; page < 3; page++) game.Run("click FishingTutorial/Canvas/Tutorial/Next"); // the fishing tutorial of each visit

            Assert.Equal((int)SectorID.SideA, changed);
            Assert.True(Beach.transform.Find("FishingSector").gameObject.activeSelf);
            Assert.False(Beach.transform.Find("MainSector").gameObject.activeSelf);
            Assert.Contains(Beach.GetSectorName((int)SectorID.SideA), SpotUIManager.Instance._spotNameText.text);
        }
    }
}
