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

        // The player goes to the spot by the town map
        static void Enter(Host.Game game, SpotID spot) => game.Run(TestHost.TownMap, $"click Main/Canvas/MapUI/{spot}", "wait 1");

        /// <summary>
        /// First throws when no gallery entry has the category, so a renamed category fails loudly.
        /// </summary>
        static bool GalleryOpen(string category) =>
            ScenarioManager.Instance.Engine.DataManager.SettingDataManager.Scenes.List.First(g => g.Category == category).Enabled;

        // Takane's date (taken on her click the day she wants one) lifts her favour to its limit (DateTests): her fan repair
        // (favour 50) waits in her event bubble and her click plays it: her lines, then the broken fan lit in the living room
        // waits for the player's click; her wish plays at the shrine (favour 100) and her favour-100 story at bedtime
        [Fact]
        public void TakaneStories_OpenWithTheFavourHerDateGives()
        {
            var game = DateTests.StartUntilDateWish(CharacterID.Takane, 20000);   // gold for the date (a player's fishing and selling)
            Assert.False(Events.IsActivated(EventID.StoryTakaneFanFix));
            game.Run($"click {HeroineTests.Visit(game, CharacterID.Takane)}", "wait 1", "click Main/Canvas/DateScene/Ask/Yes", "wait 3");
            // The date panels are clicked while Takane still wishes for a date. The cap of 60
            // keeps a date that never ends from hanging the run.
            for (int i = 0; i < 60 && DateTests.Wishes(CharacterID.Takane); i++) game.Run("click Main/Canvas/DateScene/Panel/Next", "wait 3");
            game.Run(Next, "wait 2");
            game.ReadScenario();
            // The story must be inactive before the date and active only once the slot has moved
            // on and its scenes are read.
            Assert.True(Events.IsActivated(EventID.StoryTakaneFanFix));

            // Other stories may wait ahead of it in her bubble. Up to three rounds of reading and
            // clicking her reach the fan story.
            for (int i = 0; i < 3 && Events._playingEventID != EventID.StoryTakaneFanFix; i++)
            {
                HeroineTests.ReadStory(game, CharacterID.Takane);
                game.Run($"click {HeroineTests.Visit(game, CharacterID.Takane)}", "wait 2");
            }
            Assert.Contains("the fan in the living room stopped again", Host.Game.Look());
            game.ReadScenario();
            game.ReadScenario();
            const string Fan = "Main/Events/StoryTakaneFanFix/LivingRoom/BrokenFan";
            // The highlight shows the fan is waiting for the click, and the click clears it.
            Assert.True(Host.Game.Require($"{Fan}/Highlight").activeSelf);
            game.Run($"click {Fan}", "wait 2");
            Assert.False(Host.Game.Require($"{Fan}/Highlight").activeSelf);
            Assert.Equal(EventState.Complete, Events.GetState(EventID.StoryTakaneFanFix));
            Assert.True(GalleryOpen("주공 선풍기 수리"));

            // Favour is read before the shrine so the wish is checked as a difference: from favour
            // f it must end at f + Takane_Wish.IncreaseFavor.
            int favor = DataRepositoryManager.Instance.GetCharacterData(CharacterID.Takane).Affection;
            Enter(game, SpotID.Shrine);
            game.ReadEvents();
            Assert.Equal(EventState.Complete, Events.GetState(EventID.Takane_Wish));
            Assert.Equal(favor + Obmelia.PlayScene.Event.Takane_Wish.IncreaseFavor, DataRepositoryManager.Instance.GetCharacterData(CharacterID.Takane).Affection);

            Sleep(game);
            Assert.Equal(EventState.Complete, Events.GetState(EventID.StoryTakaneFavor100));
            Assert.True(GalleryOpen("마음을 담은 선물"));
            Assert.False(Events.IsEventMode);
        }

        [Fact]
        public void SleepEvents_PlayAtTheFirstBedtimeTheirConditionsAllow_EachOnce()
        {
            var game = TestHost.StartPlay();
            // These nights must all play at the first bedtime of a new game.
            var nights = new[] { EventID.TreasureEvent01_3, EventID.JULIA_JELLYFISH_TALK, EventID.Sleeping_Normal };
            var unmarked = new[] { EventID.TreasureEvent01_5, EventID.TreasureEvent02_1, EventID.TreasureEvent02_2,
                EventID.TreasureEvent02_3, EventID.TreasureEvent02_4 };
            // One slot on before bed: time passing alone must not start any of them.
            game.Run(Next, "wait 2");
            Assert.All(nights, id => Assert.False(Events.IsActivated(id)));

            Sleep(game);
            Assert.All(nights, id => Assert.Equal(EventState.Complete, Events.GetState(id)));
            // the ones whose own condition does not hold wait: the kitchen night (the player is not in the kitchen), Takane's favour story
            Assert.Equal(EventState.None, Events.GetState(EventID.TreasureEvent01_1));
            Assert.Equal(EventState.None, Events.GetState(EventID.StoryTakaneFavor100));
            // no start marker: no shrine bell, shining shrine, fox or fixed tablet at bedtime
            Assert.All(unmarked, id => Assert.Equal(EventState.None, Events.GetState(id)));

            // A second bedtime, where a night already complete must not come back.
            Sleep(game);
            // no night plays again: what stays activated is only the stories waiting in the heroines' event bubbles
            Assert.Equal(TestHost.InBubbles().OrderBy(id => id), Events.ActivateEvents.OrderBy(id => id));
            Assert.All(unmarked, id => Assert.Equal(EventState.None, Events.GetState(id)));
            // Two bedtimes from day 1 give day 3, so each bedtime passed exactly one day.
            Assert.Equal(3, TimeManager.Instance.CurrentDay);
        }

        [Fact]
        public void FirstBeachVisit_IntroducesThePlayer_AndNeverPlaysTwice()
        {
            var game = TestHost.StartPlay("Haru");
            Enter(game, SpotID.Beach);
            Assert.True(Events.IsEventMode);
            Assert.Contains("PlayerUI/Name: Haru", Host.Game.Look());

            // The introduction ends on its own within 4 seconds, with no click.
            game.Run("wait 4");
            Assert.Equal(EventState.Complete, Events.GetState(EventID.JULIA_STARTED));
            Assert.True(StoryManager.Instance.Store.GetValue<bool>("IngameFirstIntroduction"));
            Assert.False(Events.IsEventMode);

            // Going home and back makes a fresh entry to the beach. The introduction must not
            // replay or show the name again.
            Enter(game, SpotID.Home);
            Enter(game, SpotID.Beach);
            Assert.False(Events.IsEventMode);
            Assert.DoesNotContain("PlayerUI/Name", Host.Game.Look());
        }
    }
}
