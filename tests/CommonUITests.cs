using System.Collections.Generic;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using Cysharp.Threading.Tasks;
using Obmelia.Host;
using Obmelia.PlayScene;
using Obmelia.PlayScene.CommonUI;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Obmelia.Tests
{
    // The play scene's common UI: windows, popups, bottom bar, menus, notices, button sounds, dialogue; save and load
    public class CommonUITests
    {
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
        public void AlertPopup_ShowsTheMessageUntilOk()
        {
            var game = TestHost.StartPlay();
            var alert = PopupManager.Instance.ShowAlertPopup("Notice", "Out of bait");
            game.Run("wait 1");
            Assert.Contains("Out of bait", Game.Look());
            Assert.True(PopupManager.Instance.IsOpened);

            game.Run($"click {UI}/Popups/Button1Popup/Content/Button", "wait 1");
            Assert.Equal(UniTaskStatus.Succeeded, alert.Status);
            Assert.False(PopupManager.Instance.IsOpened);
            Assert.DoesNotContain("Out of bait", Game.Look());
        }

        static Button2Popup Confirm(List<string> answers)
        {
            var popup = UIManager.Find<Button2Popup>();
            popup.Init(new Button2PopupData("Sleep now?",
                new ButtonData("Yes", () => { answers.Add("yes"); popup.CloseUI().Forget(); }),
                new ButtonData("No", () => { answers.Add("no"); popup.CloseUI().Forget(); })));
            UIManager.Instance.Show<Button2Popup>().Forget();
            return popup;
        }

        [Fact]
        public void TwoButtonPopup_AnswersAndCanBeOpenedAgain()
        {
            var game = TestHost.StartPlay();
            var answers = new List<string>();
            var popup = Confirm(answers);
            game.Run("wait 1");
            Assert.Contains("Sleep now?", Game.Look());

            game.Run($"click {UI}/Popups/Button2Popup/Content/Button1", "wait 1");
            Assert.Equal(new[] { "yes" }, answers);
            Assert.False(popup.IsOpened);

            Confirm(answers);
            game.Run("wait 1", $"click {UI}/Popups/Button2Popup/Content/Button1", "wait 1");
            Assert.Equal(new[] { "yes", "yes" }, answers);
        }

        [Fact]
        public void TwoButtonPopup_DimClickCancels()
        {
            var game = TestHost.StartPlay();
            var answers = new List<string>();
            var popup = Confirm(answers);
            game.Run("wait 1", $"click {UI}/Popups/Button2Popup/Dim", "wait 1");
            Assert.Equal(new[] { "no" }, answers);
            Assert.False(popup.IsOpened);
        }

        [Fact]
        public void InputFieldPopup_HandsTheTypedText()
        {
            var game = TestHost.StartPlay();
            var popup = UIManager.Find<InputFieldPopup>();
            string typed = null;
            popup.Init(new InputFieldPopupData("Password?", new InputFieldButtonData("OK", field => { typed = field.text; popup.CloseUI().Forget(); })));
            UIManager.Instance.Show<InputFieldPopup>().Forget();
            game.Run("wait 1", $"type {UI}/Popups/InputFieldPopup/Content/Field 1234", $"click {UI}/Popups/InputFieldPopup/Content/Button", "wait 1");
            Assert.Equal("1234", typed);
            Assert.False(popup.IsOpened);
        }

        [Fact]
        public void SelectionPopup_RunsThePickedChoice()
        {
            var game = TestHost.StartPlay();
            var popup = UIManager.Find<SelectionPopup>();
            string picked = null;
            popup.Init(new SelectionPopupData("Where?", new List<ButtonData>
                { new("Beach", () => picked = "Beach"), new("Hotel", () => picked = "Hotel"), new("취소", () => picked = "cancel") }));
            UIManager.Instance.Show<SelectionPopup>().Forget();
            game.Run("wait 1");

            PointerInput.Click(popup.ActiveButtons[1].gameObject);
            game.Run("wait 1");
            Assert.Equal("Hotel", picked);
            Assert.False(popup.IsOpened);
            Assert.Empty(popup.ActiveButtons);
        }

        [Fact]
        public void BottomBar_BadgeAndHeroineButtonOpensHeroineInfo()
        {
            var game = TestHost.StartPlay();
            Common.SetActiveInventoryBadge(true);
            Assert.True(Common._bottomButtonUI._inventoryButton._badge.enabled);
            Common.SetActiveInventoryBadge(false);
            Assert.False(Common._bottomButtonUI._inventoryButton._badge.enabled);

            game.Run($"click {UI}/HUD/BottomBar/Panel/Heroine");
            Assert.True(Common._heroineInfoUI.IsOpened);
            Assert.False(Common._bottomButtonUI._mainPanel.activeSelf);
            Assert.Contains($"{UI}/HeroineInfoUI/Panel/Takane/Favor: 0 / 0", Host.Game.Look());

            game.Run($"click {UI}/HeroineInfoUI/Panel/Close");
            Assert.False(Common._heroineInfoUI.IsOpened);
            Assert.True(Common._bottomButtonUI._mainPanel.activeSelf);
        }

        [Fact]
        public void InteractionMenu_PickedEntryRunsAndMenuCloses()
        {
            var game = TestHost.StartPlay();
            string picked = null;
            var task = Common.StartInteraction(new List<InteractionUIData> { new("Talk", () => picked = "Talk"), new("Gift", () => picked = "Gift") });
            game.Run("wait 1");
            Assert.Equal(2, Common._interactionUI.ActivateSelection.Count);

            PointerInput.Click(Common._interactionUI.ActivateSelection[1].gameObject);
            game.Run("wait 2");
            Assert.Equal("Gift", picked);
            Assert.Equal(UniTaskStatus.Succeeded, task.Status);
            Assert.False(Common._interactionUI._mainPanel.activeSelf);
        }

        [Fact]
        public void BubbleInteraction_DimClickEndsWithoutPick()
        {
            var game = TestHost.StartPlay();
            string picked = null;
            var task = Common.StartBubbleInteraction(new InteractionUIData("Talk", () => picked = "Talk"));
            game.Run("wait 1", $"click {UI}/BubbleInteractionUI/Panel/Dim", "wait 1");
            Assert.Null(picked);
            Assert.Equal(UniTaskStatus.Succeeded, task.Status);
        }

        [Fact]
        public void Notice_ShowsThenFadesAway()
        {
            var game = TestHost.StartPlay();
            Common.ShowNotice("Got 3 fish", 1f);
            game.Run("wait 0.5");
            Assert.Contains("Got 3 fish", Game.Look());
            game.Run("wait 3");
            Assert.Empty(Common._noticeUI.ActiveNoticeItems);
        }

        [Fact]
        public void Notices_BeyondNineWaitAndReuseThePooledItems()
        {
            var game = TestHost.StartPlay();
            for (int i = 1; i <= 10; i++) Common.ShowNotice("Notice " + i, 1f);
            game.Run("wait 0.5");
            Assert.Equal(9, Common._noticeUI.ActiveNoticeItems.Count);
            Assert.DoesNotContain("Notice 10", Game.Look());

            game.Run("wait 1.5");
            Assert.Contains("Notice 10", Game.Look());
            Assert.Single(Common._noticeUI.ActiveNoticeItems);
            Assert.Equal(9 + 1, Common._noticeUI.GetComponentsInChildren<NoticeItem>(true).Length); // nine made, plus the prefab
        }

        [Fact]
        public void FavorPopup_FillsToTheNewFavour()
        {
            var game = TestHost.StartPlay();
            var task = Common.ShowHeroineFavorPopup(new HeroineFavorPopupData(10, 30, 0, 100));
            game.Run("wait 2");
            Assert.Equal(UniTaskStatus.Succeeded, task.Status);
            Assert.Equal(30f, Common._heroineFavorPopup._favorSlider.value);
            Assert.Contains("30/100", Game.Look());
            Common.HideHeroineFavorPopup();
            Assert.False(Common._heroineFavorPopup.gameObject.activeSelf);
        }

        [Fact]
        public void NewContent_WaitsForTheClick()
        {
            var game = TestHost.StartPlay();
            var task = Common.ShowNewContentUI(new NewContentUIData("Fishing"));
            game.Run("wait 2");
            Assert.Equal(UniTaskStatus.Pending, task.Status);
            game.Run($"click {UI}/NewContentUI/Panel/Dim");
            Assert.Equal(UniTaskStatus.Succeeded, task.Status);
        }

        [Fact]
        public void Buttons_PlayHoverAndClickSounds()
        {
            var game = TestHost.StartPlay();
            game.Run("look");
            game.Run($"hover {UI}/HUD/SettingButton");
            Assert.Contains("[sounds] HoverSE\n", Game.Look().Replace("\r", ""));
            game.Run($"click {UI}/HUD/SettingButton");
            Assert.Contains("[sounds] ClickSE\n", Game.Look().Replace("\r", ""));
        }

        [Fact]
        public void Dialogue_ClicksThroughTheLinesThenCloses()
        {
            var game = TestHost.StartPlay();
            var task = Common.StartDialogue(new List<DialogueData> { new("Mio", "First line"), new("Mio", "Second line") });
            game.Run("wait 1");
            Assert.Contains("First line", Game.Look());

            game.Run($"click {UI}/DialogueUI", "wait 1");
            Assert.Contains("Second line", Game.Look());
            game.Run($"click {UI}/DialogueUI", "wait 1");
            Assert.Equal(UniTaskStatus.Succeeded, task.Status);
            Assert.False(Common._dialogueUI.IsOpened);
        }

        [Fact]
        public void HeroineDialogue_HalfBodyShowsAndTheLinesAdvance()
        {
            var game = TestHost.StartPlay();
            Common.ShowHalfBody(HalfBodyPosition.Left, "Mio", HalfBodyEmotion.Normal, 0.5f).Forget();
            var talk = Common.StartHeroineDialogue(new List<DialogueData> { new("Mio", "Hi there"), new("Mio", "See you") });
            game.Run("wait 2");
            Assert.Equal("Mio", Common.ActiveHalfBodyName(HalfBodyPosition.Left));
            var mio = (HalfBody)Common._halfBodyUI._currentHalfBodies[HalfBodyPosition.Left].HalfBody;
            Assert.True(mio.gameObject.activeInHierarchy);
            Assert.Equal(1f, mio._image.color.a, 2);
            Assert.Contains("Hi there", Game.Look());

            game.Run("key Return", "wait 2");
            Assert.Contains("See you", Game.Look());
            game.Run($"click {UI}/HeroineDialogueUI", "wait 1");
            Assert.Equal(UniTaskStatus.Succeeded, talk.Status);
            Assert.False(Common._heroineDialogueUI.IsOpened);
        }

        [Fact]
        public void Camera_WheelZoomsWithinItsLimitsAndTheCursorStopsThePan()
        {
            var game = TestHost.StartPlay();
            var camera = Camera.main;
            void Scroll(int y, int notches)
            {
                for (int i = 0; i < notches; i++) game.Run($"scroll {y}");
            }
            // the look line: [camera] size S at (X, Y)
            float[] Seen() => System.Text.RegularExpressions.Regex.Match(Game.Look(), @"\[camera\] size ([-\d.]+) at \(([-\d.]+), ").Groups
                .Cast<System.Text.RegularExpressions.Group>().Skip(1).Select(g => float.Parse(g.Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            Assert.Equal(7f, Seen()[0]);   // the home's view
            Scroll(1, 1);
            Assert.InRange(Seen()[0], 6f, 7f);   // a notch in goes on from that size
            Scroll(1, 3);
            Assert.InRange(Seen()[0], 3.5f, 6.9f);
            Scroll(-1, 8);
            Assert.InRange(Seen()[0], 7.1f, 10.5f);

            var x = Seen()[1];
            var focus = new GameObject("Focus").transform;
            focus.position = camera.transform.position + new Vector3(10, 0, 0);
            ProCamera2D.Instance.AddCameraTarget(focus);
            game.Run($"mouse {Screen.width * 3} {Screen.height / 2}", "wait 1");
            Assert.Equal(x, Seen()[1], 1);

            game.Run($"mouse {Screen.width / 2} {Screen.height / 2}", "wait 2");
            Assert.Equal(x + 10, Seen()[1], 1);
        }

        static Game NewGameIn(string dataPath, string name)
        {
            var game = TestHost.Start(dataPath);
            game.Run("key Return", "wait 6", "click Title/Canvas/Menu/NewGame", $"type Title/Canvas/Popups/InputNamePopup/Panel/NameField {name}",
                "click Title/Canvas/Popups/InputNamePopup/Panel/Submit", "wait 3");
            return game;
        }

        [Fact]
        public void Save_FromSettingsWritesThePickedSlot()
        {
            var game = TestHost.StartPlay("Mika");
            Assert.Null(SaveManager.GetSaveSlotData(1));

            game.Run($"click {UI}/HUD/SettingButton", $"click {UI}/SettingUI/Save", $"click {UI}/SaveUI/Panel/Slot2");

            var slot = SaveManager.GetSaveSlotData(1);
            Assert.Equal("Mika", slot.Name);
            Assert.Null(SaveManager.GetSaveSlotData(0));
            Assert.Contains($"{UI}/SaveUI/Panel/Slot2/Content/Name: Mika", Game.Look());
            Assert.Contains($"{UI}/SaveUI/Panel/Slot2/Content/Day: Day 1", Game.Look());
        }

        [Fact]
        public void Load_FromTheTitleRestoresTheSavedGame()
        {
            var path = TestHost.NewDataPath();
            var game = NewGameIn(path, "Mika");
            CostManager.Instance.GainCost(CostID.Gold, 777);
            var gold = CostManager.Instance.GetHaveAmount(CostID.Gold);
            game.Run($"click {UI}/HUD/SettingButton", $"click {UI}/SettingUI/Save", $"click {UI}/SaveUI/Panel/Slot1");

            game = TestHost.Start(path);
            game.Run("key Return", "wait 6", "click Title/Canvas/Menu/LoadGame", "click Title/Canvas/LoadUI/Panel/Slot1", "wait 3");

            Assert.True(PlayManager.Instance.IsReady);
            Assert.Equal("Mika", DataRepositoryManager.Instance.GetPlayerData().Name);
            Assert.Equal(gold, CostManager.Instance.GetHaveAmount(CostID.Gold));
        }

        [Fact]
        public void Load_EmptySlotStaysOnTheTitle()
        {
            var game = TestHost.Start();
            game.Run("key Return", "wait 6", "click Title/Canvas/Menu/LoadGame", "click Title/Canvas/LoadUI/Panel/Slot2", "wait 3");
            Assert.Null(PlayManager.Instance);
            Assert.Contains("Title/Canvas/LoadUI/Panel/Slot2", Game.Look());
        }
    }
}
