/*
 * Tests that open the title or play scene through TestHost and drive it with key, hover, click and
 * wait commands. They then read object state directly: transform scales, sprite names and alpha,
 * fields of components found with FindObjectsOfType including inactive objects, and the text
 * returned by Look. Each test starts a game of its own.
 */
using System.Linq;
using Obmelia.PlayScene;
using UnityEngine;
using Xunit;

namespace Obmelia.Tests
{
    // The UI parts other windows hold: sounds and zoom of the title menu, the frame counter, the guide's stars, the window
    // fading with the time of day
    public class UIPartsTests
    {
        const string Menu = "Title/Canvas/Menu";

        [Fact]
        public void TitleMenu_HoverZoomsAndSoundsTheButton_LeavingShrinksIt_ClickSounds()
        {
            var game = TestHost.Start();
            // The Return key and a six-second wait get past the title's opening before the menu
            // button is hovered.
            game.Run("key Return", "wait 6", "look", $"hover {Menu}/LoadGame", "wait 1");
            var button = Host.Game.Require($"{Menu}/LoadGame").transform;
            // The scale is compared to two decimal places. Hovering grows the button to 1.1, and
            // moving the hover to another button brings it back to 1.
            Assert.Equal(1.1f, button.localScale.x, 2);
            Assert.Contains("[sounds] GeneralHover", Host.Game.Look());

            game.Run($"hover {Menu}/Option", "wait 1");
            Assert.Equal(1f, button.localScale.x, 2);
            game.Run($"click {Menu}/LoadGame", "wait 1");
            Assert.Contains("GeneralClick", Host.Game.Look());
        }

        [Fact]
        public void PlayCanvas_FrameTextCountsTheFramesASecond()
        {
            var game = TestHost.StartPlay();
            game.Run("wait 2");
            // After two seconds of play the counter shows 60.
            Assert.Contains("Main/Canvas/FrameText: 60", Host.Game.Look());
        }

        [Fact]
        public void WateringGuide_ItsStarsGrowOneAfterTheOtherWhenTheGameShows()
        {
            var game = TestHost.StartPlay();
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Home", "wait 1", "click Main/Spots/Home/MiniMap/SecondFloor", "wait 1",
                "click Main/Spots/Home/SecondFloor/LittlePot");
            // Single requires exactly one guide in the scene, counting inactive objects, since the
            // guide may be hidden.
            var guide = Object.FindObjectsOfType<MiniGameGuideUI>(true).Single();
            Assert.NotNull(guide._sequence);
            // Right after the pot is clicked, the guide's sequence exists and all three stars
            // already stand at scale 2.
            foreach (var star in new[] { guide._star1, guide._star2, guide._star3 }) Assert.Equal(2f, star.transform.localScale.x, 2);
        }

        [Fact]
        public void Scenario_ReadsTheLanguageOfTheOptions_ItsNamePanelTakesTheSpeaker()
        {
            var game = TestHost.StartPlay();
            const string option = "Main/Canvas/CommonUI/OptionUI";
            game.Run("click Main/Canvas/CommonUI/HUD/SettingButton", "click Main/Canvas/CommonUI/SettingUI/Option", "wait 1",
                $"click {option}/NextLanguage", $"click {option}/Apply", "wait 1", "click Main/Canvas/TimeUI/NextTime", "wait 2");
            Assert.Contains("MessageWindow/Text: Yuki、オブメリア神社って知ってる？", Host.Game.Look());
            var panel = Object.FindObjectsOfType<Obmelia.AdvNameTextPanel>(true).Single()._panelGameObject;
            Assert.True(panel.activeSelf);
            Assert.Equal("Asami", panel.name);
        }

        [Fact]
        public void LivingRoomWindow_FadesToThePictureOfTheNextTimeOfDay()
        {
            var game = TestHost.StartPlay();
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Home", "wait 1", "click Main/Spots/Home/MiniMap/LivingRoom", "wait 3");
            var window = Object.FindObjectsOfType<FadeTimelyRefresh>(true).Single();
            // The window's sprite is named Window followed by the current time of day.
            Assert.Equal("Window" + TimeManager.Instance.CurrentTime, window._spriteRenderer.sprite.name);
            game.Run("click Main/Canvas/TimeUI/NextTime", "wait 0.5");
            // Half a second into the change, the swap renderer already holds the next picture
            // while the main renderer is partly transparent.
            Assert.Equal("Window" + TimeManager.Instance.CurrentTime, window._swapSpriteRenderer.sprite.name);
            Assert.True(window._spriteRenderer.color.a < 1f);
            game.Run("wait 2");
            // Two seconds later the main renderer has taken the new picture at full alpha.
            Assert.Equal("Window" + TimeManager.Instance.CurrentTime, window._spriteRenderer.sprite.name);
            Assert.Equal(1f, window._spriteRenderer.color.a);
        }
    }
}
