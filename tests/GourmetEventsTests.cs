/*
 * Drives a fresh play through the mission steps that lead to Mio's kitchen bug scene, reading each
 * scene's lines on the way, and then checks the scene component's state and the event's
 * completion; helpers from MissionEventTests do the earlier mission steps.
 */
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using Obmelia.PlayScene.Mission;
using Xunit;

namespace Obmelia.Tests
{
    // Mio's mission scenes: each plays from its mission's trigger, walks the player and Mio, and completes
    public class GourmetEventsTests
    {
        const string Next = "click Main/Canvas/TimeUI/NextTime";

        static MissionManager Missions => MissionManager.Instance;

        /// <summary>
        /// Single throws unless exactly one such scene exists under the event parent, inactive ones
        /// included.
        /// </summary>
        static T Scene<T>() where T : MonoBehaviourEventBase => EventManager.Instance.EventParent.GetComponentsInChildren<T>(true).Single();

        static void Read(Host.Game game, int lines)
        {
            // Each line gets half a wait and a Return; the final wait lets the scene finish after
            // its last line.
            for (int i = 0; i < lines; i++) game.Run("wait 0.5", "key Return");
            game.Run("wait 2");
        }

        [Fact]
        public void KitchenBugStart_PlaysWhenTheMissionBegins_AndThePlayerSeesTheBug()
        {
            var game = TestHost.StartPlay();
            MissionEventTests.FindRabbit(game);
            game.Run(Next, "wait 2");
            Read(game, 6);
            MissionEventTests.GiveBears(game, CharacterID.Mio, MioKitchenBugMission.NeedFavor);
            game.Run(Next, "wait 2");
            Read(game, 6);
            game.Run(Next, "wait 20");
            Read(game, 2);

            var scene = Scene<MioKitchenBugStart>();
            Assert.Equal(EventState.Complete, EventManager.Instance.GetState(MioKitchenBugMission.StartEvent));
            Assert.Contains(scene.communicator.Messages, m => m.Text.StartsWith("・・・黒い虫"));
            // The scene leaves the player at its start position, standing rather than looking
            // down.
            Assert.Equal(scene.StartPosition, scene._player.Position);
            Assert.True(scene._standPlayer.activeSelf);
            Assert.False(scene._seeDownPlayer.activeSelf);
            Assert.False(PlayManager.Instance.IsEventing);
        }
    }
}
