using Obmelia.PlayScene;
using Xunit;

namespace Obmelia.Tests
{
    // Dates: a heroine who wants a date today asks for it when clicked; the player accepts and reads it through
    public class DateTests
    {
        static CharacterDTO Data => PlayManager.PlayData.HeroineData.Characters[CharacterID.Takane];
        /// <summary>
        /// Any DateStart bit set in her DateID counts as wanting a date.
        /// </summary>
        internal static bool Wishes(CharacterID id) => (PlayManager.PlayData.HeroineData.Characters[id].DateID & DateID.DateStart) != DateID.None;

        // New days come (each rolls whether she wants a date, CharacterManager.CalculateDate) until she wants one; then the
        // next time slot, with the gold given, finds her up
        internal static Host.Game StartUntilDateWish(CharacterID id, int gold)
        {
            var game = TestHost.StartPlay();
            // The loop is capped at 20 days. If no wish has come by then, the assert below fails
            // instead of the test looping forever.
            for (int day = 0; day < 20 && !Wishes(id); day++) HeroineTests.NextDay(game);
            Assert.True(Wishes(id));
            game.Run("click Main/Canvas/TimeUI/NextTime", "wait 2");
            game.ReadScenario();
            // Setting the gold after the slot's scenario is read means the amount is what her
            // click finds.
            CostManager.Instance.SetCost(CostID.Gold, gold);
            return game;
        }

        // B11-1/2: the heroine who wants a date asks on her click (the date she has been on least); accepted and read through,
        // it is played and her favour rises
        [Theory]
        [InlineData(CharacterID.Asami, DateID.AsamiCafe)]
        [InlineData(CharacterID.Mio, DateID.MioPasta)]
        [InlineData(CharacterID.Takane, DateID.TakaneMart)]
        public void ClickHeroine_WantingADate_AskAcceptReadThrough_DatePlayedFavourUp(CharacterID id, DateID date)
        {
            var game = StartUntilDateWish(id, 20000);
            var favor = PlayManager.PlayData.HeroineData.Characters[id].Favor;

            HeroineTests.ClickPastStories(game, id);
            Assert.Contains("Main/Canvas/DateScene/Ask/Message: " + DateManager.Instance._monoBehaviourDates[date].AskDateMessage, Host.Game.Look());

            game.Run("click Main/Canvas/DateScene/Ask/Yes", "wait 3");
            // Each page is advanced until her wish clears, up to 60 pages.
            for (int i = 0; i < 60 && Wishes(id); i++)
                game.Run("click Main/Canvas/DateScene/Panel/Next", "wait 3");

            Assert.False(Wishes(id));
            Assert.True(PlayManager.PlayData.HeroineData.Characters[id].Favor > favor);
            Assert.True(DataRepositoryManager.Instance.GetDateData(date).DoCount > 0);
            Assert.False(MainManager.I.InDate);
            // After the date ends, the current content is back to PeepHouse.
            Assert.Equal(ContentManager.I._contents[ContentID.PeepHouse], ContentManager.I.CurrentSelectedContent);
        }

        [Fact]
        public void ClickTakane_GoldShort_DateRefusedAndStillWished()
        {
            var game = StartUntilDateWish(CharacterID.Takane, 100);

            game.Run($"click {HeroineTests.Visit(game, CharacterID.Takane)}", "wait 1");
            Assert.Contains(LocalizeManager.LocalizeText("DATE_NOT_ENOUGH_GOLD"), Host.Game.Look());
            game.Run("click Main/Canvas/DateScene/Panel/Next", "wait 1");

            // With too little gold, the refused date is not counted, no gold is taken and her wish
            // stays.
            Assert.Equal(0, DataRepositoryManager.Instance.GetDateData(DateID.TakaneMart).DoCount);
            Assert.Equal(100, CostManager.Instance.GetHaveAmount(CostID.Gold));
            Assert.True(Wishes(CharacterID.Takane));
        }

        [Fact]
        public void NoDateWish_ClickTakane_SheTalks()
        {
            var game = TestHost.StartPlay();
            HeroineTests.NextUntil<NormalTakaneBody>(game, CharacterID.Takane);
            Assert.Equal(DateID.None, Data.DateID);
            HeroineTests.ClickHer(game, CharacterID.Takane);

            // With no wish, the date's ask message is never shown; she talks instead.
            Assert.DoesNotContain("Main/Canvas/DateScene/Ask/Message: たかね", Host.Game.Look());
            Assert.Contains(LocalizeManager.LocalizeText("Takane.Talk.Normal1"), Host.Game.Look());
        }
    }
}
