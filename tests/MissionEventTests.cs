using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using Obmelia.PlayScene.Mission;
using Xunit;

namespace Obmelia.Tests
{
    using GameSystem = Obmelia.PlayScene.GameSystem;

    // Missions (list, heroine requests, the shrine treasure story, rewards) and the event driver
    public class MissionEventTests
    {
        const string Next = "click Main/Canvas/TimeUI/NextTime";

        static MissionManager Missions => MissionManager.Instance;

        // Clicks through the scenario texts shown
        static void Read(Host.Game game, int lines)
        {
            for (int i = 0; i < lines; i++) game.Run("wait 0.5", "key Return");
            game.Run("wait 2");
        }

        static Host.Game StartStory()
        {
            var game = TestHost.StartPlay();
            game.Run(Next, "wait 2");
            Read(game, 6);
            return game;
        }

        [Fact]
        public void TreasureStory_BeginsWithANewGame_AndItsStepsPlayWhenTimePasses()
        {
            var game = TestHost.StartPlay();
            Assert.Equal(MissionState.Activated, MissionManager.GetState(MissionID.Treasure_Start));

            game.Run(Next, "wait 2");
            Read(game, 6);

            Assert.True(Missions.HasFinished(MissionID.Treasure_Start));
            Assert.True(Missions.HasFinished(MissionID.Treasure_Meet_Haruko));
            var gallery = ScenarioManager.Instance.Engine.DataManager.SettingDataManager.Scenes.List;
            Assert.True(gallery.First(g => g.Category == EventID.Mission_Treasure_Meet_Haruko.Name()).Enabled);
            // the next step waits for Ema to join the party, which nothing in the game makes her do (README)
            Assert.Equal(MissionState.None, MissionManager.GetState(MissionID.Treasure_Fix_Ema));
        }

        [Fact]
        public void MissionList_ShowsStartedMissionsButNotHiddenSteps_AndTheSelectedMissionsConditions()
        {
            var game = StartStory();

            game.Run("click Main/Canvas/CommonUI/HUD/BottomBar/Panel/Mission", "wait 1");
            var screen = Host.Game.Look();
            Assert.Contains("Treasure_Meet_HarukoTab", screen);
            Assert.DoesNotContain("Treasure_StartTab", screen);

            game.Run("click Main/Canvas/MissionUI/Panel/Tabs/Treasure_Meet_HarukoTab", "wait 1");
            screen = Host.Game.Look();
            Assert.Contains($"TreasureContent/Name: {LocalizeManager.LocalizeText("Mission.Treasure_Meet_Haruko")}", screen);
            Assert.Contains(LocalizeManager.LocalizeText("Mission.Treasure_Meet_Haruko.Goal"), screen);
            Assert.True(Host.Game.Require("Main/Canvas/MissionUI/Panel/TreasureContent/Conditions/ConditionPrefab(Clone)/Done").activeInHierarchy);

            // closing the window brings back the bottom bar that hid itself
            game.Run("click Main/Canvas/MissionUI/Dim", "wait 1");
            Assert.False(Host.Game.Require("Main/Canvas/MissionUI").activeSelf);
            Assert.True(Host.Game.Require("Main/Canvas/CommonUI/HUD/BottomBar/Panel").activeInHierarchy);
        }

        [Fact]
        public void ClamChowder_StartsWithEnoughFavour_CompletesOnlyWithTheCatch_AndGivesItsRewards()
        {
            var game = TestHost.StartPlay();
            Missions.SetMissionState(MissionID.Asami_Borrow_Money, MissionState.Clear);
            var asami = DataRepositoryManager.Instance.GetCharacterData(CharacterID.Asami);
            asami.Affection = 50;
            DataRepositoryManager.Instance.UpdateCharacterData(asami);
            game.Run(Next, "wait 2");
            Read(game, 6);
            Assert.Equal(MissionState.Activated, MissionManager.GetState(MissionID.Asami_Clam_Chowder));

            bool? completed = null;
            async UniTask Complete() => completed = await Missions.CompleteMission(MissionID.Asami_Clam_Chowder);
            Complete().Forget();
            game.Run("wait 1");
            Assert.False(completed);

            var clams = DataRepositoryManager.Instance.GetFishingData(FishID.FishClam);
            clams.CatchAmount = 8;
            DataRepositoryManager.Instance.UpdateFishingData(clams);
            int chocolates = DataRepositoryManager.Instance.GetItemData(ItemID.EtcLoveChoco).IHave;
            Complete().Forget();
            game.Run("wait 8");
            Read(game, 1);

            Assert.True(completed);
            Assert.Equal(MissionState.Rewarded, MissionManager.GetState(MissionID.Asami_Clam_Chowder));
            Assert.Equal(0, DataRepositoryManager.Instance.GetFishingData(FishID.FishClam).CatchAmount);
            Assert.Equal(chocolates + 2, DataRepositoryManager.Instance.GetItemData(ItemID.EtcLoveChoco).IHave);
            Assert.True(Host.Game.Require("Main/Canvas/RewardPopup").activeInHierarchy);
            game.Run("click Main/Canvas/RewardPopup/Panel/Content/Close", "wait 1");
            Assert.False(Host.Game.Require("Main/Canvas/RewardPopup").activeInHierarchy);
        }

        [Fact]
        public void FindRabbit_BeginsAtTheNextSlot_AndEndsWhenThePlayerTalksToTheParty()
        {
            var game = TestHost.StartPlay();
            game.Run(Next, "wait 2");
            Read(game, 6);
            Assert.Equal(MissionState.Activated, MissionManager.GetState(MissionID.Mio_Find_Rabbit_1));
            game.Run(Next, "wait 2");
            Assert.Equal(MissionState.Running, MissionManager.GetState(MissionID.Mio_Find_Rabbit_1));

            game.Run($"click {HeroineTests.Visit(game, CharacterID.Mio)}", "wait 1");
            Read(game, 2);

            Assert.True(Missions.HasFinished(MissionID.Mio_Find_Rabbit_1));
            Assert.Equal(1, GameSystem.Instance.GameData.EditCharacterData(CharacterID.Mio).ClothesCode);
            Assert.Equal(EventState.Complete, EventManager.Instance.GetState(EventID.Mission_Mio_Find_Rabbit_1));
            Assert.Contains("Main/Canvas/PlayerUI/Name: Yuki", Host.Game.Look());   // the event took the player home and shows the card
        }

        [Fact]
        public void SceneEvent_Activated_PlaysItsScenario_ThenCompletes()
        {
            var game = TestHost.StartPlay();
            var events = EventManager.Instance;
            var id = EventID.Mission_Takane_LivingRoomTV_Start;
            events.ActivateEvent(id);
            Assert.True(events.IsActivated(id));
            Assert.Equal(EventStatus.Doing, WorldEventManager.IsHavingEvent(id));

            events.PlayEvent(id).Forget();
            game.Run("wait 1");
            Assert.True(events.IsEventMode);
            Read(game, 1);

            Assert.Equal(EventState.Complete, events.GetState(id));
            Assert.False(events.IsActivated(id));
            Assert.False(events.IsEventMode);
            Assert.Equal(EventStatus.After, WorldEventManager.IsHavingEvent(id));
        }

        static void SetAffection(CharacterID id, int affection)
        {
            var heroine = DataRepositoryManager.Instance.GetCharacterData(id);
            heroine.Affection = affection;
            DataRepositoryManager.Instance.UpdateCharacterData(heroine);
        }

        static string _screen;

        // Completes a mission the way its heroine's talk does, reading the lines it plays; _screen is what showed first
        static bool? Complete(Host.Game game, MissionID id, int lines = 1, string wait = "wait 0.5")
        {
            bool? completed = null;
            async UniTask Run() => completed = await Missions.CompleteMission(id);
            Run().Forget();
            game.Run(wait);
            _screen = Host.Game.Look();
            Read(game, lines);
            return completed;
        }

        [Fact]
        public void SquidPorridge_WaitsForTheItemsHandedOverAndTheCatch_AndRefusesAnItemNotHeld()
        {
            var game = TestHost.StartPlay();
            Missions.SetMissionState(MissionID.Mio_Kitchen_Bug, MissionState.Rewarded);
            game.Run(Next, "wait 2");
            Read(game, 6);
            Assert.Equal(MissionState.Activated, MissionManager.GetState(MissionID.Mio_Squid_Porridge));
            var mission = (MioSquidPorridgeMission)Missions.GetMission(MissionID.Mio_Squid_Porridge);
            game.Run("click Main/Canvas/CommonUI/HUD/BottomBar/Panel/Mission", "wait 1", "click Main/Canvas/MissionUI/Panel/Tabs/Mio_Squid_PorridgeTab", "wait 1");
            var screen = Host.Game.Look();
            Assert.Contains($"HeroineContent/Name: {LocalizeManager.LocalizeText("Mission.Mio_Squid_Porridge")}", screen);
            Assert.Equal(3, screen.Split("HeroineContent/Conditions/ConditionPrefab(Clone)/Text").Length - 1);
            game.Run("click Main/Canvas/MissionUI/Dim", "wait 1");

            TestHost.SetItem(ItemID.Squid, 0);
            mission.GiveItem(ItemID.Squid);
            Assert.Equal(3, mission.RemainingItems.Count);

            TestHost.SetItem(ItemID.Squid, 2);
            TestHost.SetItem(ItemID.Onion, 1);
            TestHost.SetItem(ItemID.Radish, 1);
            foreach (var id in new[] { ItemID.Squid, ItemID.Onion, ItemID.Radish }) mission.GiveItem(id);
            Assert.Empty(mission.RemainingItems);
            Assert.Equal(0, DataRepositoryManager.Instance.GetItemData(ItemID.Squid).IHave);
            Assert.False(Complete(game, MissionID.Mio_Squid_Porridge));

            TestHost.SetCatch(FishID.Atlantic, 2);
            // Mio's end scene walks and pans the camera before the mission completes
            Assert.True(Complete(game, MissionID.Mio_Squid_Porridge, 1, "wait 15"));
            Assert.Equal(MissionState.Rewarded, MissionManager.GetState(MissionID.Mio_Squid_Porridge));
            Assert.Equal(0, DataRepositoryManager.Instance.GetFishingData(FishID.Atlantic).CatchAmount);
        }

        [Fact]
        public void BorrowMoney_TheStoreLendsTheGold_AndAsamiWantsFiveSharksBack()
        {
            var game = TestHost.StartPlay();
            Missions.SetMissionState(MissionID.Asami_Galaxy_Star, MissionState.Rewarded);
            SetAffection(CharacterID.Asami, AsamiBorrowMoneyMission.NeedFavor);
            game.Run(Next, "wait 2");
            Read(game, 12);
            Assert.Equal(MissionState.Activated, MissionManager.GetState(MissionID.Asami_Borrow_Money));
            Assert.Equal(AsamiBorrowMoneyMission.NeedGold, ShopManager.Inst.ConvenienceStore._cashOnDeliveryAmount);

            TestHost.SetCatch(FishID.FishShark, 4);
            Assert.False(Complete(game, MissionID.Asami_Borrow_Money));
            Assert.Contains("もっとサメを釣ってこないと", _screen);

            TestHost.SetCatch(FishID.FishShark, 5);
            int chocolates = DataRepositoryManager.Instance.GetItemData(ItemID.EtcLoveChoco).IHave;
            Assert.True(Complete(game, MissionID.Asami_Borrow_Money, 8));
            Assert.Equal(0, DataRepositoryManager.Instance.GetFishingData(FishID.FishShark).CatchAmount);
            Assert.Equal(chocolates + 1, DataRepositoryManager.Instance.GetItemData(ItemID.EtcLoveChoco).IHave);
        }

        [Fact]
        public void DanmakuGame_CannotEndWithoutTheDlc()
        {
            var game = TestHost.StartPlay();
            Missions.SetMissionState(MissionID.Asami_Clam_Chowder, MissionState.Rewarded);
            SetAffection(CharacterID.Asami, AsamiDanmakuGameMission.NeedFavor);
            game.Run(Next, "wait 2");
            Read(game, 7);
            Assert.Equal(MissionState.Activated, MissionManager.GetState(MissionID.Asami_Danmaku_Game));

            Assert.False(Complete(game, MissionID.Asami_Danmaku_Game));
            Assert.Contains("終わったら呼んでね", _screen);
            Assert.True(MissionManager.IsRunning(MissionID.Asami_Danmaku_Game));
        }

        [Fact]
        public void KitchenBug_EndsAfterThePlayerSquashesTheBugs()
        {
            var game = TestHost.StartPlay();
            Missions.SetMissionState(MissionID.Mio_Find_Rabbit_1, MissionState.Rewarded);
            SetAffection(CharacterID.Mio, MioKitchenBugMission.NeedFavor);
            game.Run(Next, "wait 2");
            Read(game, 6);
            Assert.Equal(MissionState.Activated, MissionManager.GetState(MissionID.Mio_Kitchen_Bug));

            MiniGameManager.Instance.StartMiniGame(MiniGameID.Spider).Forget();
            game.Run("wait 2");
            for (int i = 1; i <= 3; i++) game.Run($"click Main/Canvas/MiniGames/ExterminationBug/Content/Bug{i}");
            game.Run("wait 8");
            for (int i = 0; i < 3; i++) game.Run("click Main/Canvas/CommonUI/DialogueUI", "wait 1");
            game.Run("wait 3");

            Assert.True(Missions.HasFinished(MissionID.Mio_Kitchen_Bug));
            Assert.True(Host.Game.Require("Main/Canvas/RewardPopup").activeInHierarchy);
        }
    }
}
