/*
 * Tests of the shrine character's talk. AtShrine starts play, goes to the shrine by the town map
 * when the spot manager has a shrine spot, and reads the events of the first visit. The tests then
 * click the character, whose object path the Yoshiko property looks up on each use, and check the
 * text against localized keys and the guide's started list.
 */
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using SH.UI;
using Obmelia.PlayScene.Shrine;
using Obmelia.PlayScene.Shrine.MainSector;
using Obmelia.UI.Tutorial;
using UnityEngine;
using Xunit;

namespace Obmelia.Tests
{
    public class YoshikoEventsTests
    {
        const string UI = "Main/Canvas/CommonUI";
        /// <summary>
        /// The path is taken from the first ShrineYoshiko found, including inactive ones, each time
        /// the property is read.
        /// </summary>
        static string Yoshiko => Host.Game.PathOf(Object.FindObjectsOfType<ShrineYoshiko>(true)[0].gameObject);

        static Host.Game AtShrine()
        {
            var game = TestHost.StartPlay();
            // The map trip is made only when a shrine spot is registered; otherwise only the
            // events are read.
            if (SpotManager.Instance != null && SpotManager.Instance._spots.ContainsKey(SpotID.Shrine))
                game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Shrine", "wait 2");
            game.ReadEvents(); // the first visit's wishes are read
            return game;
        }

        [Fact]
        public void Yoshiko_WithoutMaterialsSaysSoAndStartsTheMaterialGuide()
        {
            var game = AtShrine();
            // The list is cleared so the later check sees only a guide started by this click.
            gpm.Guide._timelyStarted.Clear();
            game.Run($"click {Yoshiko}", "wait 1");
            Assert.Contains(LocalizeManager.LocalizeText("Yoshiko_ShrineMain_Ring_NotEnoughMaterial"), Host.Game.Look());
            game.Run($"click {UI}/DialogueUI", "wait 1");
            Assert.Contains(TimelyGuide.ID.ShrineBlacksmithMaterial, gpm.Guide._timelyStarted);
        }

        [Fact]
        public void Yoshiko_AsleepAtNightDoesNotTalk()
        {
            // the player walks to the shrine in the evening (the map takes no one to a new place at night) and stays till night
            var game = TestHost.StartPlay();
            // This steps to the evening, capped at 10 steps, reading one scenario line after each
            // step.
            for (int i = 0; i < 10 && TimeManager.Instance.CurrentTime != TimeID.Evening; i++) { game.Run("click Main/Canvas/TimeUI/NextTime", "wait 2"); game.ReadScenario(1); }
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Shrine", "wait 2");
            game.ReadEvents();
            // One step from the evening brings the night while the player is at the shrine.
            game.Run("click Main/Canvas/TimeUI/NextTime", "wait 3");
            Assert.Equal(TimeID.Night, TimeManager.Instance.CurrentTime);
            game.Run($"click {Yoshiko}", "wait 1");
            // Neither the not-enough-materials line nor the can-make line appears.
            Assert.DoesNotContain(LocalizeManager.LocalizeText("Yoshiko_ShrineMain_Ring_NotEnoughMaterial"), Host.Game.Look());
            Assert.DoesNotContain(LocalizeManager.LocalizeText("Yoshiko_ShrineMain_Ring_CanMake"), Host.Game.Look());
        }
    }
}
