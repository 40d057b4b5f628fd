using System.Collections.Generic;
using System.Linq;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using Xunit;

namespace Obmelia.Tests
{
    // The treasure nights after Ema's tablet is fixed: one a night, each after the one before it
    public class TreasureChainTests
    {
        const string Next = "click Main/Canvas/TimeUI/NextTime";

        static readonly EventID[] Nights =
        {
            EventID.TreasureEvent01_3, EventID.TreasureEvent01_5, EventID.TreasureEvent02_1,
            EventID.TreasureEvent02_2, EventID.TreasureEvent02_3, EventID.TreasureEvent02_4,
        };

        static void Sleep(Host.Game game)
        {
            var time = TimeManager.Instance;
            for (int i = 0; i < 10 && time.CurrentTime != TimeID.Night; i++) { game.Run(Next, "wait 2"); game.ReadScenario(); }
            game.Run(Next, "wait 6");
            game.ReadScenario();
        }

        [Fact]
        public void TreasureNights_PlayOneANight_InStoryOrder()
        {
            var game = TestHost.StartPlay();
            Sleep(game);
            Assert.All(Nights, id => Assert.NotEqual(EventState.Complete, EventManager.Instance.GetState(id)));

            MissionManager.Instance.SetMissionState(MissionID.Treasure_Fix_Ema, MissionState.Clear);
            var night = new Dictionary<EventID, int>();
            for (int n = 1; n <= 14 && night.Count < Nights.Length; n++)
            {
                Sleep(game);
                foreach (var id in Nights)
                    if (!night.ContainsKey(id) && EventManager.Instance.GetState(id) == EventState.Complete) night[id] = n;
            }
            Assert.Equal(Nights, night.OrderBy(p => p.Value).Select(p => p.Key));
            Assert.Equal(night.Count, night.Values.Distinct().Count());
            // the last night hangs the fixed tablet: the empty frame is gone (the stage leaves the event driver once played)
            Assert.False(Host.Game.Require("TreasureEvent02_4/Stage/Shrine/EmptyEma").activeSelf);
        }
    }
}
