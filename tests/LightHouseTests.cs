/*
 * Exercises the lighthouse spot through the scripted test host. Each test starts a play session,
 * reaches the spot with the town map's lighthouse marker, and drives it with text commands for
 * clicks, waits and key presses. It then checks singleton manager state and the active flags of
 * scene objects. EnterLightHouse is the shared entry path, and the LightHouse property reads the
 * spot out of SpotManager's dictionary. One test saves to a slot, then restarts the host on the
 * same data path and loads that slot, to check that the cleaning carries over.
 */
using Obmelia.PlayScene;
using Obmelia.PlayScene.LightHouse;
using Obmelia.PlayScene.Event;
using Xunit;

namespace Obmelia.Tests
{
    public class LightHouseTests
    {
        /// <summary>
        /// Scene path of the lighthouse spot's root; the Outside, Cleaning and Backyard objects
        /// that the commands click hang under it.
        /// </summary>
        const string Spot = "Main/Spots/LightHouse";

        /// <summary>
        /// Starts a fresh play session and clicks the lighthouse marker, waiting two seconds for
        /// the spot change before tests inspect it. It returns the host so callers can keep issuing
        /// commands.
        /// </summary>
        static Host.Game EnterLightHouse()
        {
            var game = TestHost.StartPlay();
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/LightHouse", "wait 2");
            return game;
        }

        /// <summary>
        /// An expression-bodied property, so it looks up SpotManager.Instance on every access.
        /// After the save test restarts the host, it reads whatever spot the manager holds at that
        /// moment.
        /// </summary>
        static LightHouse LightHouse => (LightHouse)SpotManager.Instance._spots[SpotID.LightHouse];

        [Fact]
        public void MapMarker_EntersTheLighthouseOutside()
        {
            EnterLightHouse();

            Assert.Equal(SpotID.LightHouse, SpotManager.Instance.CurrentSpot);
            Assert.True(LightHouse._sectors[SectorID.Outside].gameObject.activeInHierarchy);
            Assert.False(LightHouse._sectors[SectorID.Backyard].gameObject.activeSelf);
            Assert.False(LightHouse.transform.Find("Outside/Door").gameObject.activeSelf); // the swarms still block it
        }

        [Fact]
        public void MapMarker_CrobsBubbleStaysHidden_NothingGivesHimATurn()
        {
            var game = TestHost.StartPlay();
            // Only the map is opened here, so the marker's bubble is checked as it first appears,
            // with no lighthouse visit.
            game.Run(TestHost.TownMap, "wait 1");

            var marker = (LightHouseMapSpot)MapUIManager.Instance._spotMarkers[SpotID.LightHouse];
            Assert.False(marker._crobBubble.gameObject.activeSelf);
        }

        [Fact]
        public void FirstVisit_PlaysTheLampEvent()
        {
            var game = EnterLightHouse();
            // Six seconds covers the first-entry event. The expected angle works because
            // eulerAngles reports z in 0..360: a z of 334 minus 360 gives -26, compared to one
            // decimal place.
            game.Run("wait 6");

            Assert.Equal(EventState.Complete, EventManager.Instance.GetState(EventID.FIRST_LIGHTHOUSE_ENTER));
            Assert.False(LightHouse.sprite_off_lighthouse.gameObject.activeSelf);
            Assert.Equal(-26f, LightHouse.Axis.eulerAngles.z - 360f, 1);
        }

        [Fact]
        public void SprayingEverySwarm_CleansTheLighthouseAndShowsTheDoor_ALoadedGameKeepsItClean()
        {
            var path = TestHost.NewDataPath();
            var game = TestHost.Start(path);
            // Goes through the title flow on a new data path instead of StartPlay, so that the
            // later restart can load from the same path.
            game.Run("key Return", "wait 6", "click Title/Canvas/Menu/NewGame", "type Title/Canvas/Popups/InputNamePopup/Panel/NameField Yuki",
                "click Title/Canvas/Popups/InputNamePopup/Panel/Submit", "wait 3", TestHost.TownMap, "click Main/Canvas/MapUI/LightHouse", "wait 2");
            // Covers Swarm1 to Swarm5. AP is reset to 1 before each click because
            // WithoutAP_TheSwarmStays shows that a click at 0 AP leaves the swarm in place.
            for (int i = 1; i <= 5; i++)
            {
                CostManager.Instance.SetCost(CostID.AP, 1);
                game.Run($"click {Spot}/Outside/Cleaning/Swarm{i}", "wait 3");
            }

            Assert.True(DataRepositoryManager.Instance.GetLighthouseCleaningData().CleanCompleted);
            Assert.True(LightHouse.transform.Find("Outside/Door").gameObject.activeSelf);
            Assert.False(LightHouse.transform.Find("Outside/Cleaning/Swarm1").gameObject.activeSelf);
            Assert.False(LightHouse.transform.Find("Outside/Cleaning/Swarm5").gameObject.activeSelf);   // the last one sprayed too

            // time passing after the chore plays its event (DoLightHouseCleaning)
            game.ReadScenario(); // the last swarm's line is read
            game.Run("click Main/Canvas/TimeUI/NextTime", "wait 2");
            // Presses Return through the cleaning event's dialogue while a scenario plays. The
            // 30-press cap ends the loop if the scene never finishes, and the assert below then
            // fails.
            for (int i = 0; i < 30 && ScenarioManager.Instance.IsPlaying; i++) game.Run("key Return", "wait 0.5");
            Assert.Equal(EventState.Complete, EventManager.Instance.GetState(EventID.DoLightHouseCleaning));

            // saved and loaded: no swarms, the door shown
            const string ui = "Main/Canvas/CommonUI";
            game.Run($"click {ui}/HUD/SettingButton", $"click {ui}/SettingUI/Save", $"click {ui}/SaveUI/Panel/Slot1");
            // The new host replaces the old game; the LightHouse property now resolves against the
            // loaded session.
            game = TestHost.Start(path);
            game.Run("key Return", "wait 6", "click Title/Canvas/Menu/LoadGame", "click Title/Canvas/LoadUI/Panel/Slot1", "wait 3");
            Assert.False(LightHouse.transform.Find("Outside/Cleaning/Swarm1").gameObject.activeSelf);
            Assert.True(LightHouse.transform.Find("Outside/Door").gameObject.activeSelf);
        }

        [Fact]
        public void FirstTreasure_StaysClosedWhileTheSwarmsAreThere()
        {
            var game = EnterLightHouse();
            // After the first-entry event and one time slot, no swarm has been sprayed, so the
            // first treasure must still refuse interaction.
            game.Run("wait 6", "click Main/Canvas/TimeUI/NextTime", "wait 3");

            Assert.False(LightHouse.transform.Find("Outside/Treasure0").GetComponent<TreasureObject>().Interactable);
        }

        [Fact]
        public void WithoutAP_TheSwarmStays()
        {
            var game = EnterLightHouse();
            // Zero AP before the click: the cleaning data's LastCleanCount must stay 0 and Swarm1
            // must stay active.
            CostManager.Instance.SetCost(CostID.AP, 0);
            game.Run($"click {Spot}/Outside/Cleaning/Swarm1", "wait 3");

            Assert.Equal(0, DataRepositoryManager.Instance.GetLighthouseCleaningData().LastCleanCount);
            Assert.True(LightHouse.transform.Find("Outside/Cleaning/Swarm1").gameObject.activeSelf);
        }

        [Fact]
        public void BackyardArrow_MovesToTheBackyardWhereTheOldWomanTalks()
        {
            var game = EnterLightHouse();
            game.Run($"click {Spot}/Outside/BackyardMovePoint", "wait 2");
            Assert.True(LightHouse._sectors[SectorID.Backyard].gameObject.activeInHierarchy);

            game.Run($"click {Spot}/Backyard/FarmOldWoman", "wait 1");
            // "look" returns the visible text; the old woman's line must contain the word checked
            // here.
            Assert.Contains("vitality", game.Run("look"));

            // and back: the outside with its way to town shows again
            game.Run("click Main/Canvas/CommonUI/DialogueUI", "wait 1", $"click {Spot}/Backyard/OutsideMovePoint", "wait 3");
            Assert.True(Host.Game.Require($"{Spot}/Outside/TownMovePoint").activeInHierarchy);
        }
    }
}
