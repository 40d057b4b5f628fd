using Obmelia.PlayScene;
using Xunit;

namespace Obmelia.Tests
{
    // Takane: her schedule, talking to her, the talk event, gifts and favour
    public class HeroineTests
    {
        const string Next = "click Main/Canvas/TimeUI/NextTime";
        const string Takane = "Main/Canvas/Characters/Takane";

        static CharacterDTO Data => PlayManager.PlayData.HeroineData.Characters[CharacterID.Takane];
        static Character TakaneCharacter => CharacterManager.Instance._characters[CharacterID.Takane];

        [Fact]
        public void Schedule_TakaneSleepsAtStartAndIsUpNextTimeSlot()
        {
            var game = TestHost.StartPlay();
            Assert.IsType<SleepTakaneBody>(TakaneCharacter.CharacterBody);

            game.Run(Next, "wait 2");

            Assert.IsType<NormalTakaneBody>(TakaneCharacter.CharacterBody);
            Assert.Equal(CharacterPatternID.Normal, Data.CharacterPatternID);
            Assert.True(Host.Game.Require(Takane).activeInHierarchy);
        }

        [Fact]
        public void ClickTakane_SaysHerTalkLine()
        {
            var game = TestHost.StartPlay();
            game.Run(Next, "wait 2");

            game.Run($"click {Takane}", "wait 3");

            Assert.Contains(LocalizeManager.LocalizeText("Takane.Talk.Normal1"), Host.Game.Look());
        }

        [Fact]
        public void TalkEvent_AnswerFillsTheGaugeAndRaisesFavour()
        {
            var game = TestHost.StartPlay();
            var before = Data.Favor;

            game.Run("click Main/Canvas/TalkButton", "wait 2",
                "click Main/Canvas/TakaneTalk/Module/Answers/TalkSelectionButton(Clone)/Two", "wait 5");

            Assert.Equal(before + 1, Data.Favor);
            Assert.Equal(1, Data.TodayTalkCount);
        }

        [Fact]
        public void Gift_ConsumesTheItemRaisesFavourAndOnlyOncePerDay()
        {
            var game = TestHost.StartPlay();
            ItemManager.Instance.IncreaseIHave(ItemID.TeddyBear, 2);
            var before = Data.Favor;
            string[] gift = { "click Main/Canvas/GiftButton", "wait 2", "click Main/Canvas/GiftUI/Lines/GiftSlotLine(Clone)/Slot1", "click Main/Canvas/GiftUI/Info/Gift", "wait 2" };

            game.Run(gift);

            Assert.Equal(before + ItemManager.Instance.GiftIncreaseAmount(ItemID.TeddyBear), Data.Favor);
            Assert.Equal(1, DataRepositoryManager.Instance.GetItemData(ItemID.TeddyBear).IHave);
            Assert.Equal(1, Data.TodayGiftCount);

            game.Run(gift);

            Assert.Equal(1, DataRepositoryManager.Instance.GetItemData(ItemID.TeddyBear).IHave);
            Assert.Equal(1, Data.TodayGiftCount);
        }

        [Fact]
        public void FavourAtTheLimit_MakesACouple()
        {
            TestHost.StartPlay();
            var manager = CharacterManager.Instance;
            Assert.False(manager.IsCouple(CharacterID.Takane));

            var given = manager.IncreaseFavor(CharacterID.Takane, TakaneCharacter.FavorLimit + 50);

            Assert.Equal(TakaneCharacter.FavorLimit, given);
            Assert.True(manager.IsCouple(CharacterID.Takane));
            Assert.Equal(1, manager.CoupleCount());
        }

        [Fact]
        public void Nickname_LongerThanTheLimitIsRefused()
        {
            TestHost.StartPlay();
            var manager = CharacterManager.Instance;

            Assert.False(manager.SetNickname(CharacterID.Takane, "TooLongNickname"));
            Assert.True(manager.SetNickname(CharacterID.Takane, "Taka"));
            Assert.Equal("Taka", CharacterManager.NickName(CharacterID.Takane));
        }

        [Fact]
        public void Peep_ClickOpensTheWindowOnce_ExitLeavesIt()
        {
            var game = TestHost.StartPlay();
            var collider = Host.Game.Require("Main/Canvas/Peep/Collider").GetComponent<Obmelia.PlayScene.Event.PeepColliderObject>();

            game.Run("click Main/Canvas/Peep/Collider", "wait 1");
            Assert.True(Host.Game.Require("Main/Canvas/PeepUI").activeSelf);
            Assert.Equal(ContentID.PeepHouse, ContentManager.I.CurrentContentID);
            Assert.False(collider.Interactable);

            game.Run("click Main/Canvas/PeepUI/Exit", "wait 1");
            Assert.False(Host.Game.Require("Main/Canvas/PeepUI").activeSelf);
            Assert.Equal(ContentID.Null, ContentManager.I.CurrentContentID);
            Assert.True(collider.Interactable);
        }
    }
}
