using Constants.Gimmick;
using Cysharp.Threading.Tasks;
using Obmelia.GameSystem;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using Obmelia.PlayScene.Mission;
using Tuning.Character.Enemy;
using UnityEngine;
using Xunit;

namespace Obmelia.Tests
{
    // Asami's galaxy star and space ship scenes, played by the event driver as the gallery does: each ends in her room's next scene;
    // Takane's fish bowl scenes (the start as the gallery plays it, the end when her mission is done) and her ring scenes
    public class AsamiEventsTests
    {
        const string Next = "click Main/Canvas/TimeUI/NextTime";

        static EventManager Events => EventManager.Instance;
        static Option.AsamiEventFlags Flags => Option.SaveData.SaveAsamiEvent;

        static T Play<T>(Host.Game game, EventID id, float seconds) where T : MonoBehaviourEventBase
        {
            Events.PlayEvent(id).Forget();
            game.Run($"wait {seconds}");
            return (T)Events._events[id];
        }

        [Fact]
        public void GalaxyStarStart_EndsInTheSpaceShipGame()
        {
            var game = TestHost.StartPlay();
            Assert.False(Flags.IsGalaxyStarStartEvent);
            var ev = Play<AsamiGalaxyStarStart>(game, EventID.Mission_Asami_Galaxy_Star_Start, 8);

            Assert.True(Flags.IsGalaxyStarStartEvent);
            Assert.Equal(2, ev._playingAsami.GetComponent<AsamiPlayingEventGimmick>().Flow.Step);
            Assert.Equal(1317f, ev.Player.transform.position.x, 1);
            Assert.Equal(EventState.Complete, Events.GetState(EventID.Mission_Asami_Galaxy_Star_Start));
            Assert.False(Events.IsEventMode);
            Assert.Equal(MiniGameID.AsamiRoomSpaceShip, MiniGameManager.Instance._playingMiniGame);
        }

        [Fact]
        public void SpaceShipStart_SetsTheFiguresAndFliesToTheCloudSky()
        {
            var game = TestHost.StartPlay();
            var ev = Play<AsamiSpaceShipStart>(game, EventID.Mission_Asami_SpaceShip_Start, 2);

            Assert.True(Flags.IsSapceShipStartEvent);
            Assert.True(ev._playingAsami.activeSelf);
            Assert.False(ev._standPlayer.activeSelf);
            Assert.True(ev._standPlayer.GetComponent<PlayerStandEventGimmick>().BodyActive);
            Assert.False(ev._playingAsami.GetComponent<AsamiPlayingEventGimmick>().AccessoryOn);
            Assert.Equal(0f, ev._sitPlayer.GetComponent<Spine.Unity.SkeletonAnimation>().timeScale);
            Assert.Equal("CloudSky", LoadSceneHelper.LastScene);
            Assert.Equal(MiniGameID.AsamiRoomGalaxyStar, MiniGameManager.Instance._playingMiniGame);
        }

        [Fact]
        public void GalaxyStarEnd_TakesTheCameraUpToTheSpaceShip()
        {
            var game = TestHost.StartPlay();
            Events.ActivateEvent(EventID.Mission_Asami_Galaxy_Star_End);
            var ev = (AsamiGalaxyStarEnd)Events._events[EventID.Mission_Asami_Galaxy_Star_End];
            Assert.True(ev._eventAsamiRoom.activeSelf);
            Assert.NotNull(ev._timelyRefreshes[0].GetComponent<TimelyRefreshAsamiEventGimmick>());

            Play<AsamiGalaxyStarEnd>(game, EventID.Mission_Asami_Galaxy_Star_End, 3);
            Assert.True(Flags.IsGalaxyStarEndEvent);
            Assert.False(CameraController.Instance.FollowHorizontal);
            game.Run("wait 5");
            Assert.Equal(MiniGameID.AsamiRoomSpaceShip, MiniGameManager.Instance._playingMiniGame);
            Assert.False(Events.IsActivated(EventID.Mission_Asami_Galaxy_Star_End));
        }

        [Fact]
        public void SpaceShipEnd_OpensHerMemoryAndLeavesByTheRabbitStairs()
        {
            var game = TestHost.StartPlay();
            var ev = Play<AsamiSpaceShipEnd>(game, EventID.Mission_Asami_SpaceShip_End, 12);

            Assert.True(Flags.IsSapceShipEndEvent);
            Assert.False(Option.SaveData.SaveMemoryStatus.IsOpenAsamiMemory01);
            Assert.True(Option.SaveData.SaveMemoryStatus.IsOpenBackYardMemory1);
            var stair = DewScene2AsamiRabbitStairGimmick.LastInstance;
            Assert.True(stair._blk.activeSelf);
            Assert.True(stair._glow.activeSelf);
            Assert.Equal(300f, ev.Player.transform.position.x, 1);
            Assert.Equal(object_data.PlayerTransition.Meta, ev.Player.State);
            Assert.True(CameraController.Instance.FollowHorizontal);
            Assert.True(MapHelper.Instance.IsFadedOut);
        }

        [Fact]
        public void FishBowlStart_TakaneTurnsToThePlayer()
        {
            var game = TestHost.StartPlay();
            var ev = Play<TakaneFishBowlStart>(game, EventID.Mission_Takane_FishBowl_Start, 4);

            Assert.True(ev._turnHeadTakane.activeSelf);
            Assert.False(ev._watchingTVTakane.activeSelf);
            Assert.Equal(DirectionType.Left, AppManager.Instance._rootUI.GetPlayerCharacter.Facing);
            Assert.True(AppManager.Instance.SlidersHidden);
            Assert.False(EventCameraController.Instance.ProCamera2DAddonCameras.VisibleLocked);
        }

        [Fact]
        public void FishBowlEnd_PlaysOnceTakaneHasTheRubyAndTheGhostFish()
        {
            var game = TestHost.StartPlay();
            var missions = MissionManager.Instance;
            missions.SetMissionState(MissionID.Takane_Find_Ring, MissionState.Completed);
            ItemManager.Instance.IncreaseIHave(ItemID.Ruby, 1);
            var fish = DataRepositoryManager.Instance.GetFishingData(FishID.Ghost);
            fish.CatchAmount = 1;
            DataRepositoryManager.Instance.UpdateFishingData(fish);
            game.Run(Next, "wait 2");
            game.ReadScenario();
            Assert.True(MissionManager.IsRunning(MissionID.Takane_Fish_Bowl));

            var mission = (TakaneFishBowlMission)missions.GetMission(MissionID.Takane_Fish_Bowl);
            game.Run($"click {HeroineTests.Visit(game, CharacterID.Takane)}", "wait 8");   // she takes the ruby from the bag and sees the ghost fish
            Assert.Empty(mission.RemainingItems);

            var ev = (TakaneFishBowlEnd)Events._events[EventID.Mission_Takane_Fishbowl_End];
            Assert.Contains(ev._eventTakaneRoom, AppManager.Instance._gameEventCanvas.ClosedRooms);
            Assert.False(AppManager.Instance.SlidersHidden);
            Assert.False(Events.IsEventMode);
            Assert.True(missions.HasFinished(MissionID.Takane_Fish_Bowl));
            Assert.Equal(0, PlayLog.FishData[FishID.Ghost]);
        }

        [Fact]
        public void FindRingStart_TakaneLooksUpAndTheEventIsDone()
        {
            var game = TestHost.StartPlay();
            var ev = Play<TakaneFindRingStart>(game, EventID.ObmeliaMenu_C11, 10);

            Assert.Contains(EventID.ObmeliaMenu_C11, AppUser.Instance.ImageLogs);
            Assert.True(AppUser.Instance.GetGamerecordDetails(20007).Value >= 10003);
            Assert.Equal(EventState.Complete, Events.GetState(EventID.ObmeliaMenu_C11));
            Assert.Contains(ev._eventTakaneRoom, AppManager.Instance._gameEventCanvas.ClosedRooms);
            Assert.False(ev._turnHeadTakane.activeSelf);
            Assert.Equal(0f, EventCameraController.Instance.ProCamera2DPanning.PanRange);
            Assert.Equal(0.8f, EventCameraController.Instance.Zoom, 2);
            Assert.Contains(4, AppManager.Instance._rootUI._mapUi.Value._eventMapFlowerUi.PlayedEffects);
            Assert.False(Events.IsEventMode);
        }

        [Fact]
        public void FindRingEnd_TakaneThanksThePlayerForTheRing()
        {
            var game = TestHost.StartPlay();
            var ev = Play<TakaneFindRingEnd>(game, EventID.ObmeliaMenu_C11End, 20);

            Assert.Equal(EventState.Complete, Events.GetState(EventID.ObmeliaMenu_C11End));
            Assert.True(ev._thanksTakane.activeSelf);
            Assert.False(ev._surprisedTakane.activeSelf);
            Assert.Contains(ev._eventTakaneRoom, AppManager.Instance._gameEventCanvas.ClosedRooms);
            Assert.Null(AppManager.Instance._tipsCanvas.Shown);
            Assert.Contains("Main/Canvas/TalkNgB", game.Run("look"));
            Assert.Equal(0f, AppManager.Instance._rootUI.GetPlayerCharacter.Speed);
            Assert.True(EventFunc.EndShown);
            Assert.Contains(20104111, EventFunc.UnlockedCharacters);
            Assert.Equal(-2f, TimeTicker.Time);
        }
    }
}
