/*
 * Checks the options panel and a few boot and title paths by driving a started game and reading
 * the option manager, audio mixer, screen state, saved data and scene index. OpenOptions starts a
 * play and opens the panel from the HUD's setting button. The option tests then click controls
 * whose effects they expect only after Apply. Two tests collect error and exception logs during
 * one step and detach the handler in a finally block so that later runs collect nothing. Tests
 * that start again on the same data path check what the earlier start saved.
 */
using System.Collections.Generic;
using System.Linq;
using Obmelia.Host;
using Obmelia.PlayScene;
using Steamworks;
using UnityEngine;
using Utage;
using Xunit;

namespace Obmelia.Tests
{
    // B14/B15: options (language, volume, screen mode, mosaic), the platform at boot, the gallery's lock
    public class SettingsTests
    {
        const string UI = "Main/Canvas/CommonUI";
        const string Option = UI + "/OptionUI";

        /// <summary>
        /// Every option test begins here, and the assert fails early if the panel did not open.
        /// </summary>
        static Game OpenOptions()
        {
            var game = TestHost.StartPlay();
            game.Run($"click {UI}/HUD/SettingButton", $"click {UI}/SettingUI/Option", "wait 1");
            Assert.True(GameObject.Find(Option).activeSelf);
            return game;
        }

        [Fact]
        public void Language_NextArrowThenApplyChangesTheTextsAndIsKept()
        {
            var game = OpenOptions();
            var before = OptionManager.Language;
            const string MissionLabel = UI + "/HUD/BottomBar/Panel/Mission/Label";
            var shown = GameObject.Find(Option + "/Language").GetComponent<UnityEngine.UI.Text>().text;
            var label = GameObject.Find(MissionLabel).GetComponent<UnityEngine.UI.Text>().text;
            Assert.Equal("Missions", label);

            game.Run($"click {Option}/NextLanguage");
            var now = GameObject.Find(Option + "/Language").GetComponent<UnityEngine.UI.Text>().text;
            Assert.NotEqual(shown, now);
            // The arrow changes only the choice shown: OptionManager keeps the old language until
            // Apply.
            Assert.Equal(before, OptionManager.Language);

            var errors = new List<string>();
            // This local handler keeps only Error and Exception entries.
            void Log(string message, LogType type) { if (type is LogType.Error or LogType.Exception) errors.Add(message); }
            Debug.Logged += Log;
            try { game.Run($"click {Option}/Apply", "wait 1"); }
            finally { Debug.Logged -= Log; }
            Assert.Empty(errors);
            Assert.NotEqual(before, OptionManager.Language);
            Assert.Equal(OptionManager.Language, LanguageController.CurrentLanguage);
            // The language name shown after the arrow is still on screen after Apply.
            Assert.Contains(now, Game.Look());
            Assert.Equal("ミッション", GameObject.Find(MissionLabel).GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal("適用", GameObject.Find(Option + "/Apply/Label").GetComponent<UnityEngine.UI.Text>().text);

            // A new start on the same persistent data path shows the title in the applied
            // language, so the choice must have been saved.
            TestHost.Start(Application.persistentDataPath).Run("key Return", "wait 6");
            Assert.Contains("Title/Canvas/Menu/NewGame/Label: はじめから", Game.Look());
        }

        [Fact]
        public void Volume_SliderSetsTheMixerAndApplyKeepsIt()
        {
            var game = OpenOptions();
            game.Run($"type {Option}/BGM/Slider 0.1", "wait 1");

            Assert.True(SoundPooler.Instance.audioMixer.GetFloat(SoundController.VolumeParameter(SoundType.BGM), out var db));
            // The mixer is expected to hold decibels: 20·log10 of the slider times the master
            // volume. With a master volume of 1, a slider of 0.1 gives 20·(−1) = −20 dB, compared
            // to two decimals.
            Assert.Equal(20f * Mathf.Log10(0.1f * OptionManager.MasterVolume), db, 2);
            // The label shows the slider as a percentage, so 0.1 reads 10.
            Assert.Contains(Option + "/BGM/Volume: 10", Game.Look());

            game.Run($"click {Option}/Apply", "wait 1");
            Assert.Equal(0.1f, OptionManager.SoundVolumes[SoundType.Bgm], 3);
            // ES3 reads the saved value under the key Bgm with 0.5 as the default, so a missing
            // save fails the comparison.
            Assert.Equal(0.1f, ES3.Load(nameof(SoundType.Bgm), 0.5f), 3);
        }

        [Fact]
        public void ScreenModeAndMosaic_ClickedChoicesApply()
        {
            var game = OpenOptions();
            // The clicks only mark a choice, shown by its Select child, and Apply then sets the
            // modes.
            game.Run($"click {Option}/Window", $"click {Option}/MosaicOn");
            Assert.True(Selected("Window"));
            Assert.False(Selected("FullScreen"));
            Assert.True(Selected("MosaicOn"));

            game.Run($"click {Option}/Apply", "wait 1");
            Assert.Equal(ScreenMode.Window, OptionManager.ScreenMode);
            Assert.False(Screen.fullScreen);
            Assert.True(OptionManager.ShowMosaic);

            game.Run($"click {Option}/FullScreen", $"click {Option}/MosaicOff", $"click {Option}/Apply", "wait 1");
            Assert.Equal(ScreenMode.FullScreen, OptionManager.ScreenMode);
            Assert.True(Screen.fullScreen);
            Assert.False(OptionManager.ShowMosaic);
        }

        [Fact]
        public void GoTitle_FromSettingsEndsThePlayAndShowsTheTitle()
        {
            var game = TestHost.StartPlay();
            var errors = new List<string>();
            System.Action<string, LogType> onLog = (text, type) => { if (type is LogType.Error or LogType.Exception) errors.Add(text); };
            Debug.Logged += onLog;
            try { game.Run($"click {UI}/HUD/SettingButton", $"click {UI}/SettingUI/GoTitle", "wait 3"); }
            finally { Debug.Logged -= onLog; }
            Assert.Empty(errors); // the play camera's zoom and pan reset on their own camera as the scene unloads
            Assert.Equal(Constants.SceneIndex.TITLE_SCENE, SceneChangerContainer.Instance.CurrentScene);
            Assert.False(PlayManager.IsRunningGame);
            game.Run("key Return", "wait 6");
            Assert.Contains("Title/Canvas/Menu/NewGame", Game.Look());
        }

        /// <summary>
        /// A choice counts as selected when its Select child is active.
        /// </summary>
        static bool Selected(string button) => GameObject.Find(Option + "/" + button).transform.Find("Select").gameObject.activeSelf;

        [Fact]
        public void Platform_ConnectsAtBoot()
        {
            var game = TestHost.Start();
            game.Run("wait 1");
            Assert.IsType<Obmelia.Platform.SteamPlatform>(PlatformConnector._platform);
            Assert.True(SteamClient.IsValid);
        }
    
        [Fact]
        public void Gallery_LockedEventIsRefused()
        {
            const string Grid = "Gallery/Canvas/GalleryUI/View/Grid";
            // On a fresh data path, the first start creates the account and the second start opens
            // the gallery with nothing unlocked.
            var dataPath = TestHost.NewDataPath();
            TestHost.Start(dataPath).Run("key Return", "wait 6", "click Title/Canvas/Menu/NewGame",
                "type Title/Canvas/Popups/InputNamePopup/Panel/NameField Yuki", "click Title/Canvas/Popups/InputNamePopup/Panel/Submit", "wait 3");
            var game = TestHost.Start(dataPath);
            game.Run("key Return", "wait 6", "click Title/Canvas/Menu/Gallery", "wait 2");
            Assert.Equal(Constants.SceneIndex.GALLERY_SCENE, SceneChangerContainer.Instance.CurrentScene);

            var slot = GameObject.Find(Grid).GetComponentInChildren<GallerySlot>();
            Assert.False(slot.IsOpen);
            Assert.True(slot._lockPanel.activeSelf);
            // Clicking a locked slot keeps the gallery scene and starts no scenario.
            game.Run($"click {Grid}/{slot.name}", "wait 2");
            Assert.Equal(Constants.SceneIndex.GALLERY_SCENE, SceneChangerContainer.Instance.CurrentScene);
            Assert.False(ScenarioManager.Instance.IsPlaying);
        }
}
}
