/*
 * Walks between the shrine's main sector and its backyard and checks what is shown and
 * interactable in each, then checks the fox statue's hover sprites and the fox girl's talk and
 * pause. Both tests start a play, click the shrine on the town map and read the events it opens
 * before acting. Find takes the first component of a type, inactive objects included. The tests
 * read its fields directly instead of the screen text.
 */
using System.Linq;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Shrine.Backyard;
using Obmelia.PlayScene.Shrine.MainSector;
using UnityEngine;
using Xunit;

namespace Obmelia.Tests
{
    public class ShrineNpcsTests
    {
        static T Find<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>(true).First();

        [Fact]
        public void ShrineSectors_TheWalkEntersAndLeavesThem_TheBackyardsObjectsWorkOnlyWhileInside()
        {
            var game = TestHost.StartPlay();
            var main = Find<ShrineMainSector>();
            var yard = Find<ShrineBackyard>();
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Shrine", "wait 2");
            game.ReadEvents();
            Assert.True(main.gameObject.activeSelf);
            // On arrival, the main sector's town move point is shown and interactable, the jump
            // controller stands at the main sector, and the backyard's objects aren't
            // interactable.
            Assert.True(main._townMovePoint.gameObject.activeSelf && main._townMovePoint.Interactable);
            Assert.Equal(main.transform.position, main.ShrineController.JumpController.Position);
            Assert.True(InTheBackground.Instance._fireFlyParent.gameObject.activeSelf);
            Assert.True(yard._spotObjects.All(o => !o.Interactable));

            game.Run($"click {Shrine}/MainSector/BackyardMovePoint", "wait 8");
            Assert.False(main.gameObject.activeSelf);
            Assert.False(main._townMovePoint.gameObject.activeSelf);
            // The walk to the backyard is expected to take two jumps.
            Assert.Equal(2, main.ShrineController.JumpController.JumpCount);
            Assert.Equal(ShrineState.Active, yard.State);
            Assert.True(yard._spotObjects.All(o => o.Interactable));
            Assert.False(yard.CanEnter());   // in it already

            game.Run($"click {Shrine}/Backyard/MainSectorMovePoint", "wait 8");
            // Leaving makes the backyard inactive again and turns its objects off, while the main
            // sector reappears.
            Assert.Equal(ShrineState.Inactive, yard.State);
            Assert.True(yard._spotObjects.All(o => !o.Interactable));
            Assert.True(main.gameObject.activeSelf && main._townMovePoint.gameObject.activeSelf);
        }

        const string Shrine = "Main/Spots/Shrine";

        [Fact]
        public void ShrinePeople_TheFoxStatueLightsUp_TheFoxGirlTalksThenRestsBeforeTalkingAgain()
        {
            var game = TestHost.StartPlay();
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Shrine", "wait 2");
            game.ReadEvents();
            game.Run($"hover {Shrine}/MainSector/FoxStatue");
            var statue = Find<ShrineFoxStatue>();
            // Both sprite tables are keyed by time of day, so the check holds at whatever time the
            // play starts.
            Assert.Equal(statue._highlightSprites[TimeManager.Instance.CurrentTime], statue._spriteRenderer.sprite);
            game.Run($"hover {Shrine}/MainSector/Ema/EmptyEma");
            Assert.Equal(statue._normalSprites[TimeManager.Instance.CurrentTime], statue._spriteRenderer.sprite);
            // no ema of Emil's hangs at the shrine: the board stands empty
            Assert.Contains("is hidden", game.Run($"click {Shrine}/MainSector/Ema/HangedEma"));

            game.Run($"click {Shrine}/MainSector/BackyardMovePoint", "wait 8", $"click {Shrine}/Backyard/FoxGirl", "wait 1");
            // Either default line may be picked, so the asserts accept either localized text.
            var lines = new[] { "FoxGirl.Talk.Default1", "FoxGirl.Talk.Default2" }.Select(key => "DialogueUI/Panel/Line/Text: " + LocalizeManager.LocalizeText(key)).ToArray();
            Assert.Contains(lines, line => Host.Game.Look().Contains(line));
            game.Run("click Main/Canvas/CommonUI/DialogueUI", "wait 1", $"click {Shrine}/Backyard/FoxGirl", "wait 1");
            Assert.DoesNotContain(lines, line => Host.Game.Look().Contains(line));   // she rests a while after a talk
            // After five seconds her pause is over and she talks again.
            game.Run("wait 5", $"click {Shrine}/Backyard/FoxGirl", "wait 1");
            Assert.Contains(lines, line => Host.Game.Look().Contains(line));
        }
    }
}
