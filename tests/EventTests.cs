using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using UnityEngine.UI;
using Xunit;

namespace Obmelia.Tests
{
    // Asami's sleep event (the first night, at bedtime)
    public class EventTests
    {
        const string Next = "click Main/Canvas/TimeUI/NextTime";
        const string Head = "click Main/Canvas/AsamiSleep/Pose1/Head";

        static MissionManager Missions => MissionManager.Instance;

        [Fact]
        public void SleepEvent_PlaysAtBedtime_TouchesMakeHerTalkUntilSheWakes_ThenTheDayGoesOn()
        {
            var game = TestHost.StartPlay();
            var time = TimeManager.Instance;
            var events = EventManager.Instance;
            for (int i = 0; i < 10 && time.CurrentTime != TimeID.Night; i++) { game.Run(Next, "wait 2"); game.ReadScenario(1); }
            UnityEngine.Random.InitState(9); // she sleeps in her second pose (a touch phase, then touches that drop back when left alone)
            game.Run(Next, "wait 1");
            Assert.True(events.IsEventMode);
            Assert.True(Host.Game.Require("Main/Canvas/AsamiSleep").GetComponent<GraphicRaycaster>().enabled);

            // each touch makes her murmur; a touch while she talks is not counted (the tracker of the pose she sleeps in)
            System.Func<int> touches = AsamiSleepEventTouchtracker.IsListening ? () => AsamiSleepEventTouchtracker.Touches : () => AsamiSleepEventTouchtracker1.Touches;
            game.Run(Head, Head);
            Assert.Equal(1, touches());
            for (int touch = 2; touch <= SleepTouchTracker<AsamiSleepEventTouchtracker>.TermCount; touch++)
            {
                game.ReadScenario(1);
                game.Run("wait 4", Head);
            }
            game.ReadScenario(1);
            Assert.Equal(0, touches());

            // the touch phase is over: enough touches wake her and the night ends
            game.Run("wait 12");
            for (int i = 0; i < 10; i++) game.Run(Head);
            game.Run("wait 15");
            Assert.Contains("MessageWindow/Text: Asami sleeps soundly.", Host.Game.Look()); // her sleep's closing line names her
            game.ReadScenario(1);

            Assert.Equal(EventState.Complete, events.GetState(EventID.Sleeping_Normal));
            Assert.False(Host.Game.Require("Main/Canvas/AsamiSleep").GetComponent<GraphicRaycaster>().enabled);
            // the night's other events play on, then the morning comes
            for (int i = 0; i < 30 && time.CurrentDay == 1; i++) { game.Run("wait 2"); game.ReadScenario(1); }
            Assert.Equal((2, TimeID.Morning), (time.CurrentDay, time.CurrentTime));
        }

        [Fact]
        public void SleepEvent_HerSleepsThirdDraw_OpensATouchPhaseToo()
        {
            var game = TestHost.StartPlay();
            for (int i = 0; i < 10 && TimeManager.Instance.CurrentTime != TimeID.Night; i++) { game.Run(Next, "wait 2"); game.ReadScenario(1); }
            UnityEngine.Random.InitState(2); // the weighted draw picks its third bucket
            game.Run(Next, "wait 1");
            Assert.True(EventManager.Instance.IsEventMode);
            Assert.True(Host.Game.Require("Main/Canvas/AsamiSleep").GetComponent<GraphicRaycaster>().enabled);
            game.PlayNight(1); // touched until she wakes, the night ends
            Assert.Equal(EventState.Complete, EventManager.Instance.GetState(EventID.Sleeping_Normal));
        }
    }
}
