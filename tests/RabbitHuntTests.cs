using System.Linq;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Beach.FishingSector;
using Obmelia.PlayScene.Beach.MainSector;
using Obmelia.PlayScene.MioHome.MioRoom;
using UnityEngine;
using Xunit;

namespace Obmelia.Tests
{
    // Mio's home from the map, Mio's rabbit hunt on the beach (the hints, the rock, the missions) and Haruko
    public class RabbitHuntTests
    {
        const string Next = "click Main/Canvas/TimeUI/NextTime";
        const string Dialogue = "click Main/Canvas/CommonUI/DialogueUI";
        const string AlertOk = "click Main/Canvas/CommonUI/Popups/Button1Popup/Content/Button";

        /// <summary>
        /// Searches inactive objects too, and a null name matches the first component of type T;
        /// First throws when nothing matches, so a missing object fails the test here instead of on
        /// a later click.
        /// </summary>
        static string PathOf<T>(string name = null) where T : Component =>
            Host.Game.PathOf(Object.FindObjectsOfType<T>(true).First(c => name == null || c.name == name).gameObject);

        /// <summary>
        /// Opens the town map, clicks the spot's button and waits five seconds for the spot to come
        /// up.
        /// </summary>
        static void EnterMap(Host.Game game, SpotID spot) => game.Run(TestHost.TownMap, $"click Main/Canvas/MapUI/{spot}", "wait 5");

        // Mio's first request played (the player talks to her at the second slot), the player is on the beach
        static Host.Game StartHunt()
        {
            var game = TestHost.StartPlay();
            MissionEventTests.FindRabbit(game);
            EnterMap(game, SpotID.Beach);
            // Moves to the next time slot, then presses Return eight times, half a second apart,
            // to get through what plays there.
            game.Run(Next, "wait 2");
            for (int i = 0; i < 8; i++) game.Run("wait 0.5", "key Return");
            return game;
        }

        static void Talk(Host.Game game, string path)
        {
            game.Run($"click {path}", "wait 2");
            // Three clicks on the dialogue box, then the OK of the one-button popup; a talk with
            // more lines would still be open afterwards.
            for (int i = 0; i < 3; i++) game.Run(Dialogue, "wait 1");
            game.Run(AlertOk, "wait 1");
        }

        [Fact]
        public void MioHome_IsEnteredFromTheMap_AndShowsMiosRoom()
        {
            var game = TestHost.StartPlay();
            EnterMap(game, SpotID.MioHome);
            Assert.Equal(SpotID.MioHome, SpotManager.Instance.CurrentSpot);
            Assert.True(Host.Game.Require("Main/Spots/MioHome/MioRoom").activeInHierarchy);
        }

        // The beach people give their hints from the story's chapter 2 on (StoryManager.Chapter/StoryProgress), which nothing
        // in the game reaches: they stay silent and no step is taken
        [Fact]
        public void RabbitHunt_BeachPeopleGiveNoHintBeforeTheirChapter()
        {
            var game = StartHunt();
            Assert.Equal(MissionState.Activated, MissionManager.GetState(MissionID.Mio_Find_Rabbit_2));
            var people = new[] { PathOf<BeachFindRabbitNPC1>(), PathOf<BeachFindRabbitNPC2>(), PathOf<BeachFindRabbitNPC3>(), PathOf<BeachFindRabbitRock>() };
            // step is also the mission step number, so people must be listed in step order: NPC1
            // is step 1 and the rock is step 4.
            for (int step = 1; step <= people.Length; step++)
            {
                Talk(game, people[step - 1]);
                Assert.Equal(0, MissionManager.GetStepProgress(MissionID.Mio_Find_Rabbit_2, step));
                // No bubble is shown over someone who has no hint to give.
                Assert.False(Host.Game.Require($"{people[step - 1]}/Bubble").activeSelf);
            }
        }

        [Fact]
        public void Haruko_BeforeHerStoryOnlyAnAlert_ThenSendsThePlayerForaging_HerChoiceEndsOnASectorChange()
        {
            var game = TestHost.StartPlay();
            EnterMap(game, SpotID.Beach);
            var haruko = PathOf<BeachHaruko>();
            game.Run($"click {haruko}", "wait 1");
            Assert.Contains("Beach_haruko_5", game.Run("look"));
            game.Run(AlertOk, "wait 1");

            game.Run(Next, "wait 2");   // the treasure story's first step ends at the next slot and her step opens
            game.ReadScenario();
            // her choice ends when the player changes sector; back, she asks again
            game.Run($"click {haruko}", "wait 1", Dialogue, "wait 1", "click Main/Canvas/SpotUI/Sector1", "wait 2");
            // Leaving the sector closed her choice panel.
            Assert.False(CommonUIManager.Instance._interactionUI._mainPanel.activeSelf);
            // One Next click for each page key of the fishing tutorial, which is open at this
            // point.
            foreach (var _ in FishingTutorial.PageKeys) game.Run($"click {FishingTutorial.SceneName}/Canvas/Tutorial/Next");
            game.Run("wait 1", "click Main/Canvas/SpotUI/Sector1", "wait 2", $"click {haruko}", "wait 1", Dialogue, "wait 1");
            // Picks her first offered choice; the asserts below expect it to take the player to
            // the beach's SideA sector.
            game.Run($"click {Host.Game.PathOf(CommonUIManager.Instance._interactionUI.ActivateSelection[0].gameObject)}");
            game.Run("wait 2");
            Assert.Equal(SpotID.Beach, SpotManager.Instance.CurrentSpot);
            Assert.Equal((int)SectorID.SideA, SpotManager.Instance.CurrentSector);
        }

        [Fact]
        public void Rabbit_TouchedInMiosRoom_SaysItsLine()
        {
            var game = TestHost.StartPlay();
            EnterMap(game, SpotID.MioHome);
            game.Run($"click {PathOf<Obmelia.PlayScene.MioHome.MioRoom.Rabbit.Rabbit>()}", "wait 1");
            Assert.Contains(LocalizeManager.LocalizeText("NPC_Rabbit_0_OnTouch"), MPack.GamePlayUIRoot.Instance.ActionLog.Messages);
            // Touch stays blocked while the rabbit's line plays and is released within three
            // seconds.
            Assert.True(TR0Framework.TouchSystem.Instance.IsBlocked);
            game.Run("wait 3");
            Assert.False(TR0Framework.TouchSystem.Instance.IsBlocked);
        }
    }
}
