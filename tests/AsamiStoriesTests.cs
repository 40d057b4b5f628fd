using System.Linq;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using Sinari.UI;
using Xunit;

namespace Obmelia.Tests
{
    // Asami's Sinari stories: the favour 100 story at bedtime, the beer in the kitchen; her home stories (nap, search)
    public class AsamiStoriesTests
    {
        const string Next = "click Main/Canvas/TimeUI/NextTime";

        static EventManager Events => EventManager.Instance;
        static Sinari.UI.PlayerData Data => BasicData.PlayerDataActive;

        static void Sleep(Host.Game game) => StoryEventTests.Sleep(game);

        [Fact]
        public void Favour100Story_PlaysAtBedtime_AndAsamiGoesBackToWork()
        {
            var game = TestHost.StartPlay();
            Data.OwnGlobal._flags.Add(13);
            Data.AsamiHeart3.Value = 100;
            Sleep(game);

            var ev = (StoryAsamiFavor100)Events._events[EventID.StoryAsamiFavor100];
            Assert.Equal(EventState.Complete, Events.GetState(EventID.StoryAsamiFavor100));
            Assert.Equal(101, Data.AsamiHeart3.Value);
            Assert.Null(ev._eventSecondFloor.GetComponentInChildren<AsamiSecondFloor>(true));
            Assert.NotNull(ev.Map.transform.GetChild(0).GetComponentInChildren<AsamiSecondFloor>(true));
            Assert.False(ev._eventPlayerRoom.transform.GetChild(1).gameObject.activeSelf);
            var asami = ev._character.GetChild(0).GetComponent<EventCharacter>();
            Assert.Equal(new[] { SinariEnums.IconType.Work }, asami.StatusIcon.Icons[CharacterID.Asami]);
        }

        [Fact]
        public void Favour100Story_WaitsForTheFirstStoryFlag()
        {
            var game = TestHost.StartPlay();
            Data.OwnGlobal._flags.Remove(13);
            Data.AsamiHeart3.Value = 150;
            Sleep(game);
            Assert.Equal(EventState.None, Events.GetState(EventID.StoryAsamiFavor100));
        }

        // Her click plays what waits in her event bubble first: her stories whose condition holds (HeroineTests.ClickHer reads
        // the others through)
        static void ClickUntil(Host.Game game, EventID id)
        {
            for (int i = 0; i < 4 && !(HeroineTests.Story(CharacterID.Asami) != null && Events._playingEventID == id); i++)
            {
                HeroineTests.ReadStory(game, CharacterID.Asami);
                game.Run($"click {HeroineTests.Visit(game, CharacterID.Asami)}", "wait 1");
            }
        }

        [Fact]
        public void BeerStory_OfferedInHerBubbleOnceItsConditionsHold_WaitsForAsamiAtTheTable_ThenTheyDrinkInTheKitchen()
        {
            var game = TestHost.StartPlay();
            // Asami's place is her room now (sector 6 = RoomID.AsamiRoom, where she sleeps): the schedule moves her out first
            for (int i = 0; i < 4 && CharacterManager.Instance.AsamiManager.AsamiBehavior == 6; i++) game.Run(Next, "wait 2");
            game.ReadScenario();
            Assert.NotEqual(6, CharacterManager.Instance.AsamiManager.AsamiBehavior);
            Assert.False(Events.IsActivated(EventID.StoryAsamiBeer));
            Data.OwnGlobal._flags.Add(13);
            Data.AsamiHeart3.Value = StoryAsamiBeer.NeedFavor;
            game.Run(Next, "wait 2");
            game.ReadScenario();
            Assert.True(Events.IsActivated(EventID.StoryAsamiBeer));

            ClickUntil(game, EventID.StoryAsamiBeer);
            game.ReadScenario(4);
            var ev = (StoryAsamiBeer)Events._events[EventID.StoryAsamiBeer];
            Assert.Equal(EventState.Complete, Events.GetState(EventID.StoryAsamiBeer));
            Assert.False(ev._playerSit.activeSelf);

            CharacterManager.Instance.AsamiManager.SetSpot(SpotID.Home_Kitchen, 6, 0);
            game.Run("wait 1", "click Main/Canvas/CommonUI/Popups/SelectionPopup/Content/Buttons/Yes", "click Main/Events/StoryAsamiBeer/Spot3");
            game.ReadScenario(4);
            Assert.Equal(3, ev.PlayerSpotIndex);
            game.Run("wait 12");

            Assert.True(ev._eventKitchen.activeSelf && ev._asami.activeSelf);
            Assert.Equal(ev._realChair.transform, ev._beerAsamiInstance.transform.parent);
            var figure = ev._character.GetChild(0).GetComponent<EventCharacter>();
            Assert.Equal((SpotID.Home, 4), (figure.MetaData.Area, figure.MetaData.Sector));
            Assert.Equal("4", Data.VolatileParam[6]);
        }

        // Her home stories wait in her event bubble from the first time slot (their CanSet always holds); each click on her
        // plays one: it narrates its lines in the dialogue window to the end, completes and opens its gallery scene
        [Fact]
        public void HomeStories_WaitInHerBubble_HerClicksPlayNapAndSearchToTheirLastLines()
        {
            var game = TestHost.StartPlay();
            Assert.False(Events.IsActivated(EventID.EventAsamiNap));
            game.Run(Next, "wait 2");
            game.ReadScenario();
            foreach (var (id, last) in new[] { (EventID.EventAsamiNap, "EventSE1"), (EventID.EventAsamiSearch, "EventSE15") })
            {
                game.Run($"click {HeroineTests.Visit(game, CharacterID.Asami)}", "wait 1");
                Assert.Equal(id, Events._playingEventID);
                Assert.EndsWith(": " + last, HeroineTests.ReadStory(game, CharacterID.Asami));
                Assert.Equal(EventState.Complete, Events.GetState(id));
                Assert.True(ScenarioManager.Instance.Engine.DataManager.SettingDataManager.Scenes.List.Single(g => g.Category == id.ToString()).Enabled);
            }
            Assert.Equal(0, CharacterManager.Instance._characters[CharacterID.Asami].Body._bubble.EventBubble.transform.childCount);
            Assert.Equal(Obmelia.PlayScene.ConfigData.VignetteIntensity.VeryDark, HomeController.Instance.Config.Vignette);
        }
    }
}
