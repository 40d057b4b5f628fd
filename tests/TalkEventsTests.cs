/*
 * Plays a heroine talk from her bubble menu in a new game, picks one answer and checks how favour,
 * vitality, the talk event's saved state and the day's talk count changed.
 */
using GPM.DialogueView;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using Xunit;

namespace Obmelia.Tests
{
    // The old-style heroine talks (Asami's, Mio's), played from her bubble's menu: the narration asks, an answer changes her
    // favour and the player's vitality
    public class TalkEventsTests
    {
        const string Talks = "Main/Canvas/TalkEvents";
        /// <summary>
        /// Favour as kept in the play data, the same value the talk's answer changes.
        /// </summary>
        static int Favor(CharacterID id) => PlayManager.PlayData.HeroineData.Characters[id].Favor;
        static int Vitality => CostManager.Instance.GetHaveAmount(CostID.Vitality);

        static Host.Game TalkTo(CharacterID id)
        {
            var game = TestHost.StartPlay();
            // One time slot passes and its scenario is read before the heroine's menu is opened.
            game.Run("click Main/Canvas/TimeUI/NextTime", "wait 2");
            game.ReadScenario();
            HeroineTests.OpenMenu(game, id);
            game.Run("click Main/Canvas/CommonUI/BubbleInteractionUI/Panel/Selections/Interaction.Talk", "wait 3");
            return game;
        }

        [Fact]
        public void AsamiTalk_WarmAnswerRaisesFavourAndTiresThePlayer()
        {
            var game = TalkTo(CharacterID.Asami);
            // Taken once the talk is open but before any answer, so only the answer's effect is
            // compared.
            var (favor, vitality) = (Favor(CharacterID.Asami), Vitality);
            // The first answer in the view model, shown as the Answer1 button.
            var warm = DialogueViewModel.Answers[0];

            game.Run($"click {Talks}/Dialogue/Panel/Answer1", "wait 2");

            // A warm answer adds its own favour and the talk's base increase: favour 10, answer +3
            // and base +2 give 15.
            Assert.Equal(favor + warm.Favor + TalkEventBase.BaseIncreaseFavor, Favor(CharacterID.Asami));
            Assert.Equal(vitality + warm.Vitarity, Vitality);
            Assert.Equal(EventState.Complete, EventManager.LoadState(EventID.AsamiTalkEvent1));
            // One finished talk counts once toward today's talks.
            Assert.Equal(1, PlayManager.PlayData.HeroineData.Characters[CharacterID.Asami].TodayTalkCount);
            Assert.False(Host.Game.Require($"{Talks}/Dialogue/Panel").activeSelf);
        }

        [Fact]
        public void MioTalk_CurtAnswerLeavesFavourAndVitality()
        {
            var game = TalkTo(CharacterID.Mio);
            var (favor, vitality) = (Favor(CharacterID.Mio), Vitality);

            game.Run($"click {Talks}/Dialogue/Panel/Answer3", "wait 2");

            // A curt answer adds nothing, not even the base increase, and leaves vitality as it
            // was.
            Assert.Equal(favor, Favor(CharacterID.Mio));
            Assert.Equal(vitality, Vitality);
            Assert.False(Host.Game.Require($"{Talks}/Dialogue/Panel").activeSelf);
        }
    }
}
