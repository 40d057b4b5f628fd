/*
 * Covers start-up: boot to the title, the name popup and new game, the play scene's UI, the
 * gallery with and without seen events, quitting and the loading screen. Each test starts the
 * host, sometimes on a fresh or shared data path, and drives the title with key, click and type
 * commands. It then reads the current scene index from the scene changer. Tests that start twice
 * on one path check what the first start saved.
 */
using GPM.UI.Components;
using Obmelia.Host;
using Obmelia.PlayScene;
using Obmelia.PlayScene.CommonUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utage;
using Xunit;

namespace Obmelia.Tests
{
    // B1: boot, title, new game, play scene, gallery, loading screen
    public class StartTests
    {
        /// <summary>
        /// Read on each access, so each assert sees the scene at that moment.
        /// </summary>
        static Constants.SceneIndex Current => SceneChangerContainer.Instance.CurrentScene;

        [Fact]
        public void Boot_LoadsTheShippedDataThenShowsTheTitle()
        {
            TestHost.Start();

            Assert.Contains("GALLERY_EVENT", AdvScenarioData.Shared.Labels);
            Assert.Equal(Constants.SceneIndex.TITLE_SCENE, Current);
            Assert.True(GameObject.Find("Title/Canvas/Logo").activeSelf);
            // GameObject.Find returns only active objects, so a null here means the menu isn't
            // showing before a key is pressed.
            Assert.Null(GameObject.Find("Title/Canvas/Menu"));
        }

        [Fact]
        public void Title_AnyKeyShowsTheMenuAndPlaysTheMusic()
        {
            var game = TestHost.Start();
            game.Run("wait 2");
            // With no key pressed yet, the menu must not be on screen.
            Assert.DoesNotContain("NewGame", Game.Look());

            game.Run("key Return", "wait 6");

            var screen = Game.Look();
            Assert.Contains("Title/Canvas/Menu/NewGame [button]", screen);
            Assert.Contains("Title/Canvas/Menu/Exit [button]", screen);
            // The logo is gone once the menu shows.
            Assert.False(GameObject.Find("Title/Canvas/Logo") != null);
            Assert.Contains(SoundPooler.Instance.ActiveAudioSources[SoundType.BGM], s => s.isPlaying && s.clip.name == "TitleBgm");
        }

        [Fact]
        public void NewGame_TypedNameIsSavedAndThePlaySceneStarts()
        {
            var game = TestHost.StartPlay("Yuki");

            Assert.Equal(Constants.SceneIndex.MAIN_SCENE, Current);
            Assert.Equal("Yuki", DataManager.Account.UserName);
            Assert.True(PlayManager.Instance.IsReady);
            // The typed name reaches the scenario engine's parameter as well as the account.
            Assert.Equal("Yuki", ScenarioManager.Instance.Engine.Param.GetParameter(ScenarioParamter.PlayerNameID));
        }

        [Fact]
        public void NamePopup_EmptyNameKeepsSubmitDisabledAndFallsBackToTheDefault()
        {
            var game = TestHost.Start();
            // The text typed into the field is blank.
            game.Run("key Return", "wait 6", "click Title/Canvas/Menu/NewGame", "type Title/Canvas/Popups/InputNamePopup/Panel/NameField  ");

            // While the field is blank, the account name stays at the default key.
            Assert.Equal(AdvPersonaLocalizeKeys.NAME, DataManager.Account.UserName);
            game.Run("click Title/Canvas/Popups/InputNamePopup/Panel/Submit", "wait 2");
            // Submit with a blank name leaves the title scene in place.
            Assert.Equal(Constants.SceneIndex.TITLE_SCENE, Current);

            game.Run("type Title/Canvas/Popups/InputNamePopup/Panel/NameField Mika", "click Title/Canvas/Popups/InputNamePopup/Panel/Submit", "wait 3");
            Assert.Equal(Constants.SceneIndex.MAIN_SCENE, Current);
        }

        [Fact]
        public void NewGame_SecondStartKeepsTheAccountAndSkipsThePopup()
        {
            var dataPath = TestHost.NewDataPath();
            TestHost.Start(dataPath).Run("key Return", "wait 6", "click Title/Canvas/Menu/NewGame",
                "type Title/Canvas/Popups/InputNamePopup/Panel/NameField Yuki", "click Title/Canvas/Popups/InputNamePopup/Panel/Submit", "wait 3");

            var game = TestHost.Start(dataPath);
            // This time New game goes straight to the play scene with the saved name and shows no
            // popup.
            game.Run("key Return", "wait 6", "click Title/Canvas/Menu/NewGame", "wait 3");

            Assert.Equal(Constants.SceneIndex.MAIN_SCENE, Current);
            Assert.Equal("Yuki", DataManager.Account.UserName);
        }

        [Fact]
        public void PlayScene_EnablesItsRaycastersAndUI()
        {
            TestHost.StartPlay();

            Assert.All(PlaySceneHandler.Instance._raycasters, r => Assert.True(r.enabled));
            Assert.True(PlaySceneHandler.Instance._uiParent.activeSelf);
            Assert.Equal(ActionFrameHandler.FrameRenderingQuality.High, ActionFrameHandler.Quality);
        }

        [Fact]
        public void Gallery_NoPendingEventGoesStraightToTheGallery()
        {
            var game = TestHost.Start();
            game.Run("key Return", "wait 6", "click Title/Canvas/Menu/Gallery", "wait 2");

            Assert.False(ScenarioManager.Instance.IsPlaying);
            Assert.Equal(Constants.SceneIndex.GALLERY_SCENE, Current);
        }

        [Fact]
        public void Gallery_AfterARestartListsTheEventsSeenAndReplaysOne()
        {
            var path = TestHost.NewDataPath();
            var game = TestHost.Start(path);
            game.Run("key Return", "wait 6", "click Title/Canvas/Menu/NewGame", "type Title/Canvas/Popups/InputNamePopup/Panel/NameField Yuki",
                "click Title/Canvas/Popups/InputNamePopup/Panel/Submit", "wait 3", "click Main/Canvas/TimeUI/NextTime", "wait 2");
            game.ReadScenario(); // the treasure story begins: the talk about the shrine, then Haruko

            // A second start on the same path must list the events seen in the first.
            game = TestHost.Start(path);
            game.Run("key Return", "wait 6", "click Title/Canvas/Menu/Gallery", "wait 2");
            const string Grid = "Gallery/Canvas/GalleryUI/View/Grid/";
            var screen = Host.Game.Look();
            Assert.Contains($"{Grid}Mission_Treasure_Talk_About_Obmelia_Shrine/Open/Title: The legend of Obmelia Shrine", screen);
            Assert.Contains($"{Grid}Mission_Treasure_Meet_Haruko/Open/Title: Haruko of the shrine", screen);
            Assert.Contains($"{Grid}StoryTakaneFavor100 [button]", screen);
            // StoryTakaneFavor100 is listed as a button with no Open child, which the test treats
            // as locked.
            Assert.DoesNotContain($"{Grid}StoryTakaneFavor100/Open", screen);

            // Clicking the locked slot leaves the gallery scene in place.
            game.Run($"click {Grid}StoryTakaneFavor100");
            Assert.Equal(Constants.SceneIndex.GALLERY_SCENE, Current);
            game.Run($"click {Grid}Mission_Treasure_Meet_Haruko", "wait 2");
            Assert.Equal(Constants.SceneIndex.SCENARIO_SCENE, Current);
            Assert.Contains("Visitors? Nobody has come up these steps in years.", Host.Game.Look());

            game.ReadScenario(3); // read to its end, the replay goes back to the gallery
            Assert.Equal(Constants.SceneIndex.GALLERY_SCENE, Current);
            Assert.Contains($"{Grid}Mission_Treasure_Meet_Haruko [button]", Host.Game.Look());
        }

        [Fact]
        public void Exit_EndsTheProgram()
        {
            // Program.Main reads its commands from standard input, and this input ends with a look
            // after Exit.
            TestHost.Reset();
            var output = new System.IO.StringWriter();
            var stdout = System.Console.Out;
            System.Console.SetIn(new System.IO.StringReader("key Return\nwait 6\nclick Title/Canvas/Menu/Exit\nlook\n"));
            System.Console.SetOut(output);
            // Standard output is restored in finally, so a failure doesn't leave later output
            // going into the writer.
            try { Program.Main(new[] { TestHost.NewDataPath() }); }
            finally { System.Console.SetOut(stdout); }

            Assert.True(Application.IsQuitRequested);
            Assert.DoesNotContain("Title/Canvas/Menu/Exit [button]", output.ToString()); // the look after Exit is never read
        }

        [Fact]
        public void LoadingScreen_CoversTheSceneChangeThenHides()
        {
            var game = TestHost.Start();
            var loading = Object.FindAnyObjectByType<FadeLoadingUI>();
            game.Run("key Return", "wait 6", "click Title/Canvas/Menu/Gallery");
            // Right after the click the loading panel covers the scene change, and two seconds
            // later it is hidden.
            Assert.True(loading._mainPanel.activeSelf);

            game.Run("wait 2");
            Assert.False(loading._mainPanel.activeSelf);
        }
    }
}
