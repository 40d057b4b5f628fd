/*
 * These tests drive the play scene through TestHost's text commands (click, hover, scroll, key,
 * wait). They check the results either on CommonUIManager's panels or in Game.Look's text dump of
 * the scene. Each test starts its own game. The load test writes a slot in one session and reads
 * it back in a fresh session started on the same data path. Errors collects logged errors while
 * commands run, so a test can assert that a flow logs none.
 */
using System.Linq;
using Obmelia.Host;
using Obmelia.PlayScene;
using UnityEngine;
using Xunit;

namespace Obmelia.Tests
{
    // The play scene's common UI: windows, bottom bar, notices, button sounds, camera zoom; save and load
    public class CommonUITests
    {
        /// <summary>
        /// Root of the common UI in the scene hierarchy; commands address objects by their
        /// slash-joined path under it.
        /// </summary>
        const string UI = "Main/Canvas/CommonUI";
        static CommonUIManager Common => CommonUIManager.Instance;

        [Fact]
        public void SettingWindow_OpensFromTheHudAndCloses()
        {
            var game = TestHost.StartPlay();
            game.Run($"click {UI}/HUD/SettingButton");
            Assert.True(Common._settingUI.IsOpened);

            game.Run($"click {UI}/SettingUI/Close");
            Assert.False(Common._settingUI.IsOpened);
        }

        [Fact]
        public void BottomBar_HeroineButtonOpensHeroineInfo()
        {
            var game = TestHost.StartPlay();
            game.Run($"click {UI}/HUD/BottomBar/Panel/Heroine");
            Assert.True(Common._heroineInfoUI.IsOpened);
            // Opening heroine info hides the bottom bar's main panel, and the close click below
            // must bring it back.
            Assert.False(Common._bottomButtonUI._mainPanel.activeSelf);
            // The summary line shows favour over the character's FavorLimit; at the start of play
            // Takane's favour reads 0.
            Assert.Contains($"{UI}/HeroineInfoUI/Panel/Takane/Favor: 0 / {CharacterManager.Instance._characters[CharacterID.Takane].FavorLimit}", Host.Game.Look());

            game.Run($"click {UI}/HeroineInfoUI/Panel/Close");
            Assert.False(Common._heroineInfoUI.IsOpened);
            Assert.True(Common._bottomButtonUI._mainPanel.activeSelf);
        }

        [Fact]
        public void Notice_ShowsThenFadesAway()
        {
            var game = TestHost.StartPlay();
            // The shrine is visited first so that a TreasureObject exists to be found and clicked
            // below.
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Shrine", "wait 2");
            game.ReadEvents();
            // Passing true lets FindObjectsOfType return inactive objects too; the first
            // treasure's hierarchy path becomes the click target.
            var treasure = Game.PathOf(Object.FindObjectsOfType<TreasureObject>(true).First().gameObject);
            var notice = LocalizeManager.LocalizeText("Treasure.NeedDetector");
            game.Run($"click {treasure}", "wait 1");   // no detector held: a notice says so
            Assert.Contains(notice, Game.Look());
            game.Run("wait 3");
            // After three more seconds the notice has faded and no notice item is still active.
            Assert.Empty(Common._noticeUI.ActiveNoticeItems);
        }

        [Fact]
        public void Buttons_PlayHoverAndClickSounds()
        {
            var game = TestHost.StartPlay();
            game.Run("look");
            game.Run($"hover {UI}/HUD/SettingButton");
            // Carriage returns are stripped so that the newline-ended sound line matches whatever
            // line endings the look uses.
            Assert.Contains("[sounds] HoverSE\n", Game.Look().Replace("\r", ""));
            game.Run($"click {UI}/HUD/SettingButton");
            Assert.Contains("[sounds] ClickSE\n", Game.Look().Replace("\r", ""));
        }

        [Fact]
        public void Buttons_AClickSoundStillPlayingIsNotPlayedAgain()
        {
            var game = TestHost.StartPlay();
            game.Run("look", $"click {UI}/HUD/SettingButton 2");
            // The second click comes while the first ClickSE still plays, so the sound line lists
            // ClickSE only once after HoverSE.
            Assert.Contains("[sounds] HoverSE, ClickSE\n", Game.Look().Replace("\r", ""));
        }

        [Fact]
        public void Camera_WheelZoomsWithinItsLimits()
        {
            var game = TestHost.StartPlay();
            var camera = Camera.main;
            void Scroll(int y, int notches)
            {
                // Each notch is a separate scroll command; for example, Scroll(1, 3) sends three
                // scroll 1 events.
                for (int i = 0; i < notches; i++) game.Run($"scroll {y}");
            }
            // the look line: [camera] size S at (X, Y)
            float[] Seen() => System.Text.RegularExpressions.Regex.Match(Game.Look(), @"\[camera\] size ([-\d.]+) at \(([-\d.]+), ").Groups
                .Cast<System.Text.RegularExpressions.Group>().Skip(1).Select(g => float.Parse(g.Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            // Seen()[0] is the captured camera size and Seen()[1] the x position, parsed with the
            // invariant culture so a decimal point reads right in any locale.
            Assert.Equal(7f, Seen()[0]);   // the home's view
            Scroll(1, 1);
            Assert.InRange(Seen()[0], 6f, 7f);   // a notch in goes on from that size
            Scroll(1, 3);
            // Three more notches in bring the size below 6.9 but no lower than 3.5.
            Assert.InRange(Seen()[0], 3.5f, 6.9f);
            Scroll(-1, 8);
            // Eight notches out from there take the size past the starting 7, to no more than
            // 10.5.
            Assert.InRange(Seen()[0], 7.1f, 10.5f);

        }

        // the error lines logged while the commands run
        static System.Collections.Generic.List<string> Errors(Game game, params string[] commands)
        {
            var errors = new System.Collections.Generic.List<string>();
            // Only Error and Exception entries are collected; warnings and plain logs are ignored.
            System.Action<string, LogType> onLog = (text, type) => { if (type is LogType.Error or LogType.Exception) errors.Add(text); };
            Debug.Logged += onLog;
            try { game.Run(commands); }
            finally { Debug.Logged -= onLog; }
            return errors;
        }

        [Fact]
        public void Save_FromSettingsWritesThePickedSlot()
        {
            var game = TestHost.StartPlay("Mika");
            // Slot indices are zero-based: the UI's Slot2 is index 1, which is empty before
            // saving.
            Assert.Null(SaveManager.GetSaveSlotData(1));

            // the empty slots are shown empty, with no read error
            Assert.Empty(Errors(game, $"click {UI}/HUD/SettingButton", $"click {UI}/SettingUI/Save"));
            game.Run($"click {UI}/SaveUI/Panel/Slot2");

            var slot = SaveManager.GetSaveSlotData(1);
            Assert.Equal("Mika", slot.Name);
            // Only the clicked slot is written; index 0 stays null.
            Assert.Null(SaveManager.GetSaveSlotData(0));
            Assert.Contains($"{UI}/SaveUI/Panel/Slot2/Content/Name: Mika", Game.Look());
            Assert.Contains($"{UI}/SaveUI/Panel/Slot2/Content/Day: Day 1", Game.Look());
        }

        [Fact]
        public void Load_FromTheTitleRestoresTheSavedGame()
        {
            // A fresh data path keeps this test's save apart from other tests, and the second
            // Start reuses it so that it finds the save.
            var path = TestHost.NewDataPath();
            var game = TestHost.StartPlay("Mika", path);
            game.Run("click Main/Canvas/TimeUI/NextTime");   // the player moves the day on before saving
            game.ReadEvents();
            // The time is read after NextTime, so the saved value is not Morning and the
            // comparison after loading means something.
            var time = PlayScene.TimeManager.Instance.CurrentTime;
            game.Run($"click {UI}/HUD/SettingButton", $"click {UI}/SettingUI/Save", $"click {UI}/SaveUI/Panel/Slot1");

            // A new game on the same path must restore the time from the saved data, not from the
            // first session's objects.
            game = TestHost.Start(path);
            game.Run("key Return", "wait 6", "click Title/Canvas/Menu/LoadGame", "click Title/Canvas/LoadUI/Panel/Slot1", "wait 3");

            Assert.True(PlayManager.Instance.IsReady);
            Assert.Equal("Mika", DataRepositoryManager.Instance.GetPlayerData().Name);
            Assert.Equal(time, PlayScene.TimeManager.Instance.CurrentTime);
            Assert.NotEqual(TimeID.Morning, time);
        }

        [Fact]
        public void Load_EmptySlotStaysOnTheTitle()
        {
            var game = TestHost.Start();
            // Opening the load window while every slot is empty must log no error.
            Assert.Empty(Errors(game, "key Return", "wait 6", "click Title/Canvas/Menu/LoadGame"));
            game.Run("click Title/Canvas/LoadUI/Panel/Slot2", "wait 3");
            // Because no play scene loads, PlayManager.Instance stays null and the look still
            // shows the load window's slot.
            Assert.Null(PlayManager.Instance);
            Assert.Contains("Title/Canvas/LoadUI/Panel/Slot2", Game.Look());
        }
    }
}
