using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using Xunit;

namespace Obmelia.Tests
{
    // Story events started by their moment when their own condition allows: favour stories, treasure nights and Asami
    // asleep at bedtime, first visits and wishes on entering a spot
    public class StoryEventTests
    {
        const string Next = "click Main/Canvas/TimeUI/NextTime";

        static EventManager Events => EventManager.Instance;

        public static void Sleep(Host.Game game) => game.Sleep();

        // The player goes to the spot by the town map (a spot the scene does not hold yet only announces the entry)
        static void Enter(Host.Game game, SpotID spot)
        {
            if (MapUIManager.Instance._spotMarkers.ContainsKey(spot)) game.Run(TestHost.TownMap, $"click Main/Canvas/MapUI/{spot}");
            else SpotManager.Instance._onSpotEnter.OnNext(spot);
            game.Run("wait 1");
        }

        static void SetFavor(CharacterID id, int favor)
        {
            var data = DataRepositoryManager.Instance.GetCharacterData(id);
            data.Affection = favor;
            DataRepositoryManager.Instance.UpdateCharacterData(data);
        }

        static bool GalleryOpen(string category) =>
            ScenarioManager.Instance.Engine.DataManager.SettingDataManager.Scenes.List.First(g => g.Category == category).Enabled;

        [Fact]
        public void FavourStory_PlaysAtBedtimeOnceTakaneReaches100()
        {
            var game = TestHost.StartPlay();
            SetFavor(CharacterID.Takane, 99);
            Sleep(game);
            Assert.Equal(EventState.None, Events.GetState(EventID.StoryTakaneFavor100));

            SetFavor(CharacterID.Takane, 100);
            Sleep(game);

            Assert.Equal(EventState.Complete, Events.GetState(EventID.StoryTakaneFavor100));
            Assert.True(GalleryOpen("마음을 담은 선물"));
            Assert.False(Events.IsEventMode);
            Assert.Equal(3, TimeManager.Instance.CurrentDay);
        }

        // Takane's fan repair waits in her event bubble once her favour reaches 50; her click plays it: her lines, then the
        // broken fan lit in the living room waits for the player's click
        [Fact]
        public void FanFixStory_InTakanesBubbleAtFavour50_HerClickPlaysIt_UntilTheLitFanIsClicked()
        {
            var game = TestHost.StartPlay();
            SetFavor(CharacterID.Takane, 49);
            game.Run(Next, "wait 2");
            game.ReadScenario();
            Assert.False(Events.IsActivated(EventID.StoryTakaneFanFix));
            SetFavor(CharacterID.Takane, 50);
            game.Run(Next, "wait 2");
            game.ReadScenario();
            Assert.True(Events.IsActivated(EventID.StoryTakaneFanFix));

            game.Run($"click {HeroineTests.Visit(game, CharacterID.Takane)}", "wait 2");
            Assert.Contains("the fan in the living room stopped again", Host.Game.Look());
            game.ReadScenario();
            game.ReadScenario();
            const string Fan = "Main/Events/StoryTakaneFanFix/LivingRoom/BrokenFan";
            Assert.True(Host.Game.Require($"{Fan}/Highlight").activeSelf);
            Assert.NotNull(HeroineTests.Story(CharacterID.Takane));

            game.Run($"click {Fan}", "wait 2");
            Assert.Null(HeroineTests.Story(CharacterID.Takane));
            Assert.False(Host.Game.Require($"{Fan}/Highlight").activeSelf);
            Assert.Equal(EventState.Complete, Events.GetState(EventID.StoryTakaneFanFix));
            Assert.True(GalleryOpen("주공 선풍기 수리"));
        }

        [Fact]
        public void Favour130Story_NeedsItsGiftItemAsWell()
        {
            var game = TestHost.StartPlay();
            SetFavor(CharacterID.Heroine7, 130);
            Sleep(game);
            Assert.Equal(EventState.None, Events.GetState(EventID.StoryTakaneFavor130));

            ItemManager.Instance.IncreaseIHave(ItemID.S_5_0_02, 1);
            Sleep(game);
            Assert.Equal(EventState.Complete, Events.GetState(EventID.StoryTakaneFavor130));
            Assert.False(Events.IsActivated(EventID.StoryTakaneFavor130));
        }

        [Fact]
        public void SleepEvents_PlayAtTheFirstBedtimeTheirConditionsAllow_EachOnce()
        {
            var game = TestHost.StartPlay();
            var nights = new[] { EventID.TreasureEvent01_3, EventID.TreasureEvent01_5, EventID.TreasureEvent02_1, EventID.TreasureEvent02_2,
                EventID.TreasureEvent02_3, EventID.TreasureEvent02_4, EventID.JULIA_JELLYFISH_TALK, EventID.Sleeping_Normal };
            game.Run(Next, "wait 2");
            Assert.All(nights, id => Assert.False(Events.IsActivated(id)));

            Sleep(game);
            Assert.All(nights, id => Assert.Equal(EventState.Complete, Events.GetState(id)));
            // the last treasure night hangs the fixed tablet: the empty frame is gone (the stage leaves the event driver once played)
            Assert.False(Host.Game.Require("TreasureEvent02_4/Stage/Shrine/EmptyEma").activeSelf);
            // the ones whose own condition does not hold wait: the kitchen night (the player is not in the kitchen), Takane's favour story
            Assert.Equal(EventState.None, Events.GetState(EventID.TreasureEvent01_1));
            Assert.Equal(EventState.None, Events.GetState(EventID.StoryTakaneFavor100));

            Sleep(game);
            // no night plays again: what stays activated is only the stories waiting in the heroines' event bubbles
            Assert.Equal(TestHost.InBubbles().OrderBy(id => id), Events.ActivateEvents.OrderBy(id => id));
            Assert.Equal(3, TimeManager.Instance.CurrentDay);
        }

        [Fact]
        public void ChoreEvent_PlaysOnceAfterTheLighthouseIsCleaned()
        {
            var game = TestHost.StartPlay();
            game.Run(Next, "wait 2");
            game.ReadScenario();
            Assert.DoesNotContain("キレイになった", Host.Game.Look());

            var cleaning = DataRepositoryManager.Instance.GetLighthouseCleaningData();
            cleaning.CleanCompleted = true;
            DataRepositoryManager.Instance.UpdateLighthouseCleaningData(cleaning);
            game.Run(Next, "wait 2");
            game.ReadScenario();
            Assert.Contains("……ふう。なかなかキレイになったわね。", Host.Game.Look());
            game.Run("click Main/Canvas/CommonUI/DialogueUI", "wait 1");

            Assert.Equal(EventState.Complete, Events.GetState(EventID.DoLightHouseCleaning));
            Assert.DoesNotContain("キレイになった", Host.Game.Look());
            game.Run(Next, "wait 2");
            Assert.DoesNotContain("キレイになった", Host.Game.Look());
        }

        [Fact]
        public void CoupleEvent_PlaysFromTheDriver_AndEndsTheChoreComments()
        {
            var game = TestHost.StartPlay();
            Events.PlayEvent(EventID.HeroineCoupleEvent_ShioAndMio).Forget();
            game.Run("wait 1");
            Assert.Contains("let's look after the beach together", Host.Game.Look());
            game.ReadScenario();
            Assert.Equal(EventState.Complete, Events.GetState(EventID.HeroineCoupleEvent_ShioAndMio));

            var cleaning = DataRepositoryManager.Instance.GetShrineCleaningData();
            cleaning.CleanCompleted = true;
            DataRepositoryManager.Instance.UpdateShrineCleaningData(cleaning);
            game.Run(Next, "wait 2");
            game.ReadScenario();

            Assert.Equal(EventState.None, Events.GetState(EventID.DoShrineCleaning));
            Assert.DoesNotContain("キレイになった", Host.Game.Look());
        }

        [Fact]
        public void FirstBeachVisit_IntroducesThePlayer_AndNeverPlaysTwice()
        {
            var game = TestHost.StartPlay("Haru");
            Enter(game, SpotID.Beach);
            Assert.True(Events.IsEventMode);
            Assert.Contains("PlayerUI/Name: Haru", Host.Game.Look());

            game.Run("wait 4");
            Assert.Equal(EventState.Complete, Events.GetState(EventID.JULIA_STARTED));
            Assert.True(StoryManager.Instance.Store.GetValue<bool>("IngameFirstIntroduction"));
            Assert.False(Events.IsEventMode);

            Enter(game, SpotID.Home);
            Enter(game, SpotID.Beach);
            Assert.False(Events.IsEventMode);
            Assert.DoesNotContain("PlayerUI/Name", Host.Game.Look());
        }

        [Fact]
        public void TakaneWish_AtTheShrine_NeedsHerFavour_AndRaisesIt()
        {
            var game = TestHost.StartPlay();
            SetFavor(CharacterID.Takane, 50);
            Enter(game, SpotID.Shrine);
            game.ReadScenario(6);
            Assert.Equal(EventState.None, Events.GetState(EventID.Takane_Wish));

            SetFavor(CharacterID.Takane, 100);
            Enter(game, SpotID.Home);
            Enter(game, SpotID.Shrine);
            game.ReadScenario();

            Assert.Equal(EventState.Complete, Events.GetState(EventID.Takane_Wish));
            Assert.Equal(103, DataRepositoryManager.Instance.GetCharacterData(CharacterID.Takane).Affection);
        }
    }
}
