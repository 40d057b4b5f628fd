using System.Linq;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using Xunit;

namespace Obmelia.Tests
{
    // Asami's home stories (nap, search)
    public class AsamiStoriesTests
    {
        const string Next = "click Main/Canvas/TimeUI/NextTime";

        static EventManager Events => EventManager.Instance;

        // Her home stories wait in her event bubble from the first time slot (their CanSet always holds); each click on her
        // plays one: it narrates its readable lines in the dialogue window to the end (no error on the way), completes and
        // opens its gallery scene
        [Fact]
        public void HomeStories_WaitInHerBubble_HerClicksPlayNapAndSearchToTheirLastLines()
        {
            var game = TestHost.StartPlay();
            Assert.False(Events.IsActivated(EventID.EventAsamiNap));
            game.Run(Next, "wait 2");
            game.ReadScenario();
            string errors = "";
            // Any log text containing "Exception" is collected, whatever its log type, over both
            // stories, so the check further down covers the nap and the search together.
            System.Action<string, UnityEngine.LogType> onLog = (text, _) => { if (text.Contains("Exception")) errors += text; };
            UnityEngine.Debug.Logged += onLog;
            // The order matters: each click on her plays the next story, so the nap must come
            // first and the search second.
            foreach (var (id, last) in new[] { (EventID.EventAsamiNap, "The rain is still falling quietly."),
                         (EventID.EventAsamiSearch, "The night goes on, and the rain keeps falling.") })
            {
                game.Run($"click {HeroineTests.Visit(game, CharacterID.Asami)}", "wait 1");
                Assert.Equal(id, Events._playingEventID);
                Assert.EndsWith(": " + last, HeroineTests.ReadStory(game, CharacterID.Asami));
                Assert.Equal(EventState.Complete, Events.GetState(id));
                Assert.True(ScenarioManager.Instance.Engine.DataManager.SettingDataManager.Scenes.List.Single(g => g.Category == id.ToString()).Enabled);
            }
            // The handler is taken off the static event before the asserts, so a failing assert
            // cannot leave it attached for later tests.
            UnityEngine.Debug.Logged -= onLog;
            Assert.Equal("", errors); // the search's noise ring is found on her hidden figure
            // Once both stories have played, her event bubble must hold nothing more.
            Assert.Equal(0, CharacterManager.Instance._characters[CharacterID.Asami].Body._bubble.EventBubble.transform.childCount);
            Assert.Equal(Obmelia.PlayScene.ConfigData.VignetteIntensity.VeryDark, HomeController.Instance.Config.Vignette);
        }
    }
}
