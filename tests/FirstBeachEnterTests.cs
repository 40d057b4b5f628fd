using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Beach;
using Xunit;

namespace Obmelia.Tests
{
    // The first-beach-visit cutscene: asked for by its id (its own condition keeps the spot entry from starting it)
    public class FirstBeachEnterTests
    {
        static EventManager Events => EventManager.Instance;

        [Fact]
        public void FirstBeachEnter_ShowsTheBeachUpdateView_ThenItsMessage()
        {
            var game = TestHost.StartPlay();
            var play = Events.PlayEvent(EventID.FIRST_BEACH_ENTER);
            game.Run("wait 5");
            Assert.Equal(BeachUI.ViewType.Default, BeachUI.Instance.CurrentView);

            game.Run("wait 6");
            Assert.Equal(BeachUI.ViewType.Update, BeachUI.Instance.CurrentView);
            Assert.Contains(LocalizeManager.LocalizeText("clv0060_0060_0060"), Host.Game.Look());

            game.Run("click Main/Canvas/CommonUI/Popups/Button1Popup/Content/Button", "wait 1");
            Assert.Equal(UniTaskStatus.Succeeded, play.Status);
        }

        [Fact]
        public void EnteringTheBeach_DoesNotStartIt()
        {
            var game = TestHost.StartPlay();
            SpotManager.Instance._onSpotEnter.OnNext(SpotID.Beach);
            game.Run("wait 12");
            Assert.Equal(BeachUI.ViewType.Default, BeachUI.Instance.CurrentView);
            Assert.NotEqual(EventState.Complete, Events.GetState(EventID.FIRST_BEACH_ENTER));
        }
    }
}
