using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using Obmelia.PlayScene.Mission;
using Obmelia.PlayScene.Mission.Deliver;
using Obmelia.PlayScene.Mission.Reward;
using Xunit;

namespace Obmelia.Tests
{
    // The treasure story after the first chain: each step starts once the one before it has ended
    public class TreasureMissionsTests
    {
        const string Next = "click Main/Canvas/TimeUI/NextTime";
        static MissionManager Missions => MissionManager.Instance;

        static void Done(MissionID id) => Missions.SetMissionState(id, MissionState.Rewarded);

        static void Read(Host.Game game)
        {
            for (int i = 0; i < 20; i++) game.Run("wait 0.5", "key Return");
            game.Run("click Main/Canvas/RewardPopup/Panel/Content/Close", "wait 1");
        }

        // Two time slots: the step starts, then plays
        static void Start(Host.Game game, MissionID id)
        {
            game.Run(Next, "wait 3");
            Read(game);
            Assert.Equal(MissionState.Activated, MissionManager.GetState(id));
            game.Run(Next, "wait 3");
        }

        [Fact]
        public void FirstEnterShrine_WalkingBackToTheEntranceEndsItAndGivesTheCleaningTools()
        {
            var game = TestHost.StartPlay();
            EventManager.SaveState(EventID.TreasureEvent01_3, EventState.Complete);
            game.Run(Next, "wait 3");
            Read(game);
            Assert.Equal(MissionState.None, MissionManager.GetState(MissionID.Treasure_First_Enter_Obmelia_Shrine));

            Done(MissionID.Treasure_Noti_End_1);
            Start(game, MissionID.Treasure_First_Enter_Obmelia_Shrine);
            Assert.Equal(MissionState.Running, MissionManager.GetState(MissionID.Treasure_First_Enter_Obmelia_Shrine));
            Assert.True(PlayerAreaSearch.instance.chamber.IsMarked);

            Assert.Equal(SpotID.Shrine, SpotManager.Instance.CurrentSpot);
            PlayerManager.instance.player.TelPortInSpot(SpotID.ObmeliaShrine_Entrance, true);
            game.Run("wait 3");
            Read(game);
            Assert.Contains(CommonSceneEventID.Ema_Kick_Out, EventManager.Instance.PlayedScenes);
            Assert.True(Missions.HasFinished(MissionID.Treasure_First_Enter_Obmelia_Shrine));
            Assert.Equal(1, DataRepositoryManager.Instance.GetItemData(ItemID.SprayBottle).IHave);
            Assert.False(PlayerAreaSearch.instance.IsShown);
        }

        [Fact]
        public void CleanShrine_StartsWithTheToolsEndsWhenTheShrineIsCleanAndThePlayerHome()
        {
            var game = TestHost.StartPlay();
            TestHost.SetItem(ItemID.SprayBottle, 1);
            TestHost.SetItem(ItemID.Rag, 1);
            Start(game, MissionID.Treasure_Clean_Shrine);
            Read(game);
            Assert.Contains(CommonSceneEventID.ShrineClean_2, EventManager.Instance.PlayedScenes);
            Assert.Equal(MissionState.Running, MissionManager.GetState(MissionID.Treasure_Clean_Shrine));

            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Shrine", "wait 3"); // the game starts at home
            var cleaning = DataRepositoryManager.Instance.GetShrineCleaningData();
            cleaning.CleanCompleted = true;
            DataRepositoryManager.Instance.UpdateShrineCleaningData(cleaning);
            game.Run("wait 1");
            Assert.Equal(MissionState.Running, MissionManager.GetState(MissionID.Treasure_Clean_Shrine));
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Home", "wait 1");
            Read(game);
            Assert.True(Missions.HasFinished(MissionID.Treasure_Clean_Shrine));
            Assert.Contains(CharacterID.Natsume.LetterID(), MailManager.instance.Letters);
            Assert.Contains(StoryID.ShrineClean, PlayerManager.instance.player.data.stories);
        }

        [Fact]
        public void AfterFixEma_OnceTheShrineIsCleanYukariWaitsAtTheOpenedGate()
        {
            var game = TestHost.StartPlay();
            Done(MissionID.Treasure_Clean_Shrine);
            Start(game, MissionID.Treasure_After_Fix_Ema);
            Read(game);
            Assert.Equal(DoorState.Open, MapManager.instance.map.GetObmeliaShrine().door.doorState.Value);
            Assert.Equal(SpotID.ObmeliaShrine_Entrance.ToString(), ActorManager.instance.Actors[CharacterID.Yukari].SpotID.ToString());
            Assert.Contains(CommonSceneEventID.Yukari_Fix_Ema, EventManager.Instance.PlayedScenes);
            Assert.True(Missions.HasFinished(MissionID.Treasure_After_Fix_Ema));
        }

        [Fact]
        public void AfterMeetKitsune_TheSpringWalkPlacesTheFoxesAndGivesTheWoodenFox()
        {
            var game = TestHost.StartPlay();
            Done(MissionID.Treasure_After_Fix_Ema);
            EventManager.SaveState(EventID.TreasureEvent02_2, EventState.Complete);
            Start(game, MissionID.Treasure_After_Meet_Kitsune);
            Read(game);
            Assert.Contains(SpotID.CrossroadsToZoo, MapManager.instance.map.GetSpot(SpotID.CrossroadsToZoo).spawnSpotWhenFirstEnter);
            Assert.Equal("TreasureAfterMeetKitsune", Initiate.LastFade);
            Assert.True(Missions.HasFinished(MissionID.Treasure_After_Meet_Kitsune));
            Assert.Equal(1, DataRepositoryManager.Instance.GetItemData(ItemID.WoodFoxHead).IHave);
        }

        [Fact]
        public void AfterPickWoodFox_GivingTheFoxBackToRokkiSetsTheFlagAndTakesIt()
        {
            var game = TestHost.StartPlay();
            Done(MissionID.Treasure_After_Meet_Kitsune);
            TestHost.SetItem(ItemID.WoodFoxHead, 1);
            Start(game, MissionID.Treasure_After_Pick_Wood_Fox);
            for (int i = 0; i < 20; i++) game.Run("wait 0.5", "key Return");
            Assert.Contains(HideObjectID.WoodFox, MapManager.instance.map.GetSpot(SpotID.Village_10).HiddenObjects);
            Assert.Contains(CommonSceneEventID.Rokki_NewGarden2, EventManager.Instance.PlayedScenes);
            Assert.Equal(0, DataRepositoryManager.Instance.GetItemData(ItemID.WoodFoxHead).IHave);

            var ui = CommonUIManager.Instance._interactionUI;
            Assert.Equal(2, ui.ActivateSelection.Count);
            UnityEngine.EventSystems.PointerInput.Click(ui.ActivateSelection[0].gameObject);
            game.Run("wait 2");
            Read(game);
            Assert.True(Missions.HasFinished(MissionID.Treasure_After_Pick_Wood_Fox));
            Assert.False(ActorManager.instance.Actors.ContainsKey(CharacterID.Rokki));
        }

        [Fact]
        public void AfterPickWoodFox_KeepingTheFoxEndsItWithoutTheFlag()
        {
            var game = TestHost.StartPlay();
            Done(MissionID.Treasure_After_Meet_Kitsune);
            TestHost.SetItem(ItemID.WoodFoxHead, 1);
            Start(game, MissionID.Treasure_After_Pick_Wood_Fox);
            for (int i = 0; i < 20; i++) game.Run("wait 0.5", "key Return");
            var mission = (MissionBase)Missions.GetMission(MissionID.Treasure_After_Pick_Wood_Fox);
            UnityEngine.EventSystems.PointerInput.Click(CommonUIManager.Instance._interactionUI.ActivateSelection[1].gameObject);
            game.Run("wait 2");
            Read(game);
            Assert.True(Missions.HasFinished(MissionID.Treasure_After_Pick_Wood_Fox));
            Assert.False(mission.flag.Value);
        }

        [Fact]
        public void CookToHaruko_CookingTheRatatouilleAndBringingItToTheBeachEndsIt()
        {
            var game = TestHost.StartPlay();
            Done(MissionID.Treasure_Meet_Haruko);
            Done(MissionID.Treasure_After_Pick_Wood_Fox);
            var asami = DataRepositoryManager.Instance.GetCharacterData(CharacterID.Asami);
            asami.Favor = 50;
            DataRepositoryManager.Instance.UpdateCharacterData(asami);
            var mission = (MissionBase)Missions.GetMission(MissionID.Treasure_Cook_To_Haruko);
            Assert.False(mission.CanSet);
            TestHost.SetItem(ItemID.GreenHotPepper, 1);
            Start(game, MissionID.Treasure_Cook_To_Haruko);
            for (int i = 0; i < 20; i++) game.Run("wait 0.5", "key Return");
            Assert.Equal(0, DataRepositoryManager.Instance.GetItemData(ItemID.GreenHotPepper).IHave);
            Assert.Equal(1, DataRepositoryManager.Instance.GetItemData(ItemID.Ratatouille).IHave);
            Assert.Equal(55, DataRepositoryManager.Instance.GetCharacterData(CharacterID.Asami).Favor);
            Assert.True(mission.flag.Value);
            Assert.Equal(MissionState.Running, MissionManager.GetState(MissionID.Treasure_Cook_To_Haruko));

            SpotManager.Instance.Enter(SpotID.Beach);
            game.Run("wait 3");
            Read(game);
            Assert.True(Missions.HasFinished(MissionID.Treasure_Cook_To_Haruko));
            Assert.Equal(0, DataRepositoryManager.Instance.GetItemData(ItemID.Ratatouille).IHave);
        }

        [Fact]
        public void Steps_WaitForTheirConditions()
        {
            var game = TestHost.StartPlay();
            // the first step needs the first chain over; the wooden fox step needs the fox head
            Done(MissionID.Treasure_After_Meet_Kitsune);
            game.Run(Next, "wait 3", Next, "wait 3");
            Assert.Equal(MissionState.None, MissionManager.GetState(MissionID.Treasure_First_Enter_Obmelia_Shrine));
            Assert.Equal(MissionState.None, MissionManager.GetState(MissionID.Treasure_After_Pick_Wood_Fox));
            // the spring walk (the season is spring throughout) waits for the fixed ema and the fox night
            var walk = Missions.GetMission(MissionID.Treasure_After_Meet_Kitsune);
            Done(MissionID.Treasure_After_Fix_Ema);
            EventManager.SaveState(EventID.TreasureEvent02_2, EventState.Complete);
            Assert.True(walk.CanSet);
        }
    }
}
