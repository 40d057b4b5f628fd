using GPM.DialogueView;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using Xunit;

namespace Obmelia.Tests
{
    // The old-style heroine talks: the narration asks, an answer changes her favour and the player's vitality
    public class TalkEventsTests
    {
        const string Talks = "Main/Canvas/TalkEvents";
        static int Favor(CharacterID id) => PlayManager.PlayData.HeroineData.Characters[id].Favor;
        static int Vitality => CostManager.Instance.GetHaveAmount(CostID.Vitality);

        [Fact]
        public void TakaneTalk_WarmAnswerRaisesFavourAndTiresThePlayer()
        {
            var game = TestHost.StartPlay();
            var (favor, vitality) = (Favor(CharacterID.Takane), Vitality);
            var warm = DialogueViewModel.Answers[0];

            game.Run($"click {Talks}/TakaneTalk", "wait 3", $"click {Talks}/Dialogue/Panel/Answer1", "wait 2");

            Assert.Equal(favor + warm.Favor + TalkEventBase.BaseIncreaseFavor, Favor(CharacterID.Takane));
            Assert.Equal(vitality + warm.Vitarity, Vitality);
            Assert.Equal(EventState.Complete, EventManager.LoadState(EventID.TakaneTalkEvent1));
            Assert.False(Host.Game.Require($"{Talks}/Dialogue/Panel").activeSelf);
        }

        [Fact]
        public void CurtAnswer_LeavesFavourAndVitality()
        {
            var game = TestHost.StartPlay();
            var (favor, vitality) = (Favor(CharacterID.Takane), Vitality);

            game.Run($"click {Talks}/TakaneTalk", "wait 3", $"click {Talks}/Dialogue/Panel/Answer3", "wait 2");

            Assert.Equal(favor, Favor(CharacterID.Takane));
            Assert.Equal(vitality, Vitality);
        }

        [Fact]
        public void AsamiTalk_WithoutClosingLinesStillEndsOnTheAnswer()
        {
            var game = TestHost.StartPlay();
            var vitality = Vitality;

            game.Run($"click {Talks}/AsamiTalk", "wait 3", $"click {Talks}/Dialogue/Panel/Answer2", "wait 2");

            Assert.Equal(vitality + DialogueViewModel.Answers[1].Vitarity, Vitality);
            Assert.False(Host.Game.Require($"{Talks}/Dialogue/Panel").activeSelf);
        }
    }
}
