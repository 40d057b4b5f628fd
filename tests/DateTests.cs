using Obmelia.PlayScene;
using Xunit;

namespace Obmelia.Tests
{
    // Dates: a heroine who wants a date today asks for it when clicked; the player accepts and reads it through
    public class DateTests
    {
        static CharacterDTO Data => PlayManager.PlayData.HeroineData.Characters[CharacterID.Takane];

        // Takane up and wanting her date (the flag the daily roll sets), with the gold given
        static Host.Game StartWithDateWish(int gold)
        {
            var game = TestHost.StartPlay();
            game.Run("click Main/Canvas/TimeUI/NextTime", "wait 2");
            CharacterManager.Instance.SetDate(CharacterID.Takane, CharacterID.Takane.DateID());
            CostManager.Instance.SetCost(CostID.Gold, gold);
            return game;
        }

        [Fact]
        public void ClickTakane_AskAcceptReadThrough_DateCompletedFavourUp()
        {
            var game = StartWithDateWish(8000);
            var favor = Data.Favor;

            game.Run($"click {HeroineTests.Visit(game, CharacterID.Takane)}", "wait 1");
            Assert.Contains("Main/Canvas/DateScene/Ask/Message: たかねさんと街に出掛ける？", Host.Game.Look());

            game.Run("click Main/Canvas/DateScene/Ask/Yes", "wait 3");
            for (int i = 0; i < 30 && Data.DateID != DateID.None; i++)
                game.Run("click Main/Canvas/DateScene/Panel/Next", "wait 3");

            Assert.Equal(DateID.None, Data.DateID);
            Assert.True(Data.Favor > favor);
            Assert.True(DataRepositoryManager.Instance.GetDateData(DateID.TakaneMart).DoCount > 0);
            Assert.Equal(8000 - 7500 + 1000, CostManager.Instance.GetHaveAmount(CostID.Gold));
            Assert.False(MainManager.I.InDate);
            Assert.Equal(ContentManager.I._contents[ContentID.PeepHouse], ContentManager.I.CurrentSelectedContent);
        }

        [Fact]
        public void ClickTakane_GoldShort_DateRefusedAndStillWished()
        {
            var game = StartWithDateWish(100);

            game.Run($"click {HeroineTests.Visit(game, CharacterID.Takane)}", "wait 1");
            Assert.Contains(LocalizeManager.LocalizeText("DATE_NOT_ENOUGH_GOLD"), Host.Game.Look());
            game.Run("click Main/Canvas/DateScene/Panel/Next", "wait 1");

            Assert.Equal(0, DataRepositoryManager.Instance.GetDateData(DateID.TakaneMart).DoCount);
            Assert.Equal(100, CostManager.Instance.GetHaveAmount(CostID.Gold));
            Assert.NotEqual(DateID.None, Data.DateID & DateID.DateStart);
        }

        [Fact]
        public void NoDateWish_ClickTakane_SheTalks()
        {
            var game = TestHost.StartPlay();
            HeroineTests.NextUntil<NormalTakaneBody>(game, CharacterID.Takane);
            Assert.Equal(DateID.None, Data.DateID);
            game.Run($"click {HeroineTests.Visit(game, CharacterID.Takane)}", "wait 3");

            Assert.DoesNotContain("Main/Canvas/DateScene/Ask/Message: たかね", Host.Game.Look());
            Assert.Contains(LocalizeManager.LocalizeText("Takane.Talk.Normal1"), Host.Game.Look());
        }

        // B11-2: each of the scene's eight dates, asked through DateManager, accepted and read through, is played once and completes
        [Theory]
        [InlineData(DateID.AsamiCafe)]
        [InlineData(DateID.AsamiRestaurant)]
        [InlineData(DateID.MioBookStore)]
        [InlineData(DateID.MioGallery)]
        [InlineData(DateID.MioPasta)]
        [InlineData(DateID.TakaneBeachWalk)]
        [InlineData(DateID.TakaneMart)]
        [InlineData(DateID.TakaneTheater)]
        public void EachDate_AcceptedAndReadThrough_Completes(DateID dateID)
        {
            var game = TestHost.StartPlay();
            CostManager.Instance.SetCost(CostID.Gold, 20000);
            var result = DateManager.Instance.AskDate(dateID);
            game.Run("wait 1", "click Main/Canvas/DateScene/Ask/Yes", "wait 3");
            for (int i = 0; i < 60 && result.Status == Cysharp.Threading.Tasks.UniTaskStatus.Pending; i++)
                game.Run("click Main/Canvas/DateScene/Panel/Next", "wait 3");

            Assert.True(result.GetAwaiter().GetResult());
            Assert.True(DataRepositoryManager.Instance.GetDateData(dateID).DoCount > 0);
        }
    }
}
