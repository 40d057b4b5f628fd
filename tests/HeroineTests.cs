using System.Linq;
using Obmelia.PlayScene;
using Obmelia.PlayScene.CharacterPattern;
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

        static readonly CharacterID[] Heroines = { CharacterID.Asami, CharacterID.Mio, CharacterID.Takane };

        // Where the look shows her figure: "<room path>/In/<Heroine>/<Body>"
        static string FigureOf(string look, CharacterID id) =>
            look.Split('\n').FirstOrDefault(l => l.EndsWith($"/Figure: {id}"))?.Split("/Figure:")[0];

        // B7-6: asleep in her room at the start; each next slot puts her in the room her pattern names, where the player finds her
        [Fact]
        public void Schedule_EachHeroineAsleepAtStart_ThenInTheRoomOfHerPatternEachSlot()
        {
            var game = TestHost.StartPlay();
            game.Run("click Main/Spots/Home/MiniMap/AsamiRoom", "wait 1");   // the player walks to her room
            Assert.Equal("Main/Spots/Home/AsamiRoom/In/Asami/SleepBody", FigureOf(Host.Game.Look(), CharacterID.Asami));
            Assert.IsType<SleepMioBody>(CharacterManager.Instance._characters[CharacterID.Mio].CharacterBody);
            Assert.IsType<SleepTakaneBody>(TakaneCharacter.CharacterBody);

            for (var slot = 0; slot < 3; slot++)
            {
                game.Run(Next, "wait 2");
                game.ReadScenario();
                foreach (var id in Heroines)
                {
                    var pattern = (CharacterPatternBase)CharacterManager.Instance._characterPatterns[PlayManager.PlayData.HeroineData.Characters[id].CharacterPatternID];
                    var (spot, room) = CharacterManager.GetSpotAndSector(id, pattern._setSectorType);
                    Assert.NotEqual(CharacterManager.SetSectorType.NoShow, pattern._setSectorType);
                    if (spot != SpotID.Home) continue;
                    game.Run($"click Main/Spots/Home/MiniMap/{(RoomID)room}", "wait 1");
                    Assert.Equal($"Main/Spots/Home/{(RoomID)room}/In/{id}/{pattern.CharacterBody.name}", FigureOf(Host.Game.Look(), id));
                }
            }
        }

        // The player goes to the room where she stands now (the home's rooms, or Mio's room in her home); her path there
        internal static string Visit(Host.Game game, CharacterID id)
        {
            var path = Host.Game.PathOf(CharacterManager.Instance._characters[id].gameObject);
            var at = path.Split('/');
            game.Run(TestHost.TownMap, $"click Main/Canvas/MapUI/{at[2]}", "wait 2");
            if (at[2] == "Home") game.Run($"click Main/Spots/Home/MiniMap/{at[3]}", "wait 2");
            return path;
        }

        // Her story that her click plays from her event bubble (null when none plays)
        internal static HighlightType Story(CharacterID id)
        {
            var story = CharacterManager.Instance._characters[id].Body._bubble.EventBubble.GetComponentInChildren<HighlightType>(true);
            return story != null && story._playing ? story : null;
        }

        // Reads the story her click plays to its end: the scenario's lines (Return), the narrated ones (a click on the
        // dialogue window); returns the last narrated line
        internal static string ReadStory(Host.Game game, CharacterID id)
        {
            string line = null;
            for (int i = 0; i < 300 && Story(id) != null; i++)
            {
                var shown = Host.Game.Look().Split('\n').FirstOrDefault(l => l.StartsWith("Main/Canvas/CommonUI/DialogueUI/Panel/Line/Text: "));
                if (ScenarioManager.Instance.IsPlaying) game.Run("key Return");
                else if (shown != null) { line = shown; game.Run("click Main/Canvas/CommonUI/DialogueUI"); }
                else game.Run("wait 2");
            }
            return line;
        }

        // Clicks her where she stands; while her click plays a story of her event bubble, it is read through and she is clicked again
        internal static void ClickPastStories(Host.Game game, CharacterID id)
        {
            game.Run($"click {Visit(game, id)}", "wait 2");
            for (int i = 0; i < 4 && Story(id) != null; i++)
            {
                ReadStory(game, id);
                game.Run($"click {Visit(game, id)}", "wait 2");
            }
        }

        // Clicks her where she stands; a click that a mission's talk or a story in her event bubble takes instead
        // (GameSystem.Heroines.Talk, HighlightType) is read through and she is clicked again, until she answers (her line or
        // her yes/no popup)
        internal static void ClickHer(Host.Game game, CharacterID id)
        {
            for (int i = 0; i < 3; i++)
            {
                ClickPastStories(game, id);
                var look = Host.Game.Look();
                if (look.Contains("HeroineDialogueUI/Panel/Text") || look.Contains("InteractionSelectPopup/Yes")) return;
                game.ReadScenario();
            }
        }

        // Next time slot until she shows a body of that kind (the schedule rolls her room and pattern)
        internal static void NextUntil<T>(Host.Game game, CharacterID id)
        {
            for (int i = 0; i < 10 && CharacterManager.Instance._characters[id].CharacterBody is not T; i++)
            {
                var (day, night) = (TimeManager.Instance.CurrentDay, TimeManager.Instance.CurrentTime == TimeID.Night);
                game.Run(Next, "wait 2");
                if (night) game.PlayNight(day); else game.ReadScenario();
            }
            Assert.IsAssignableFrom<T>(CharacterManager.Instance._characters[id].CharacterBody);
        }

        // B7-1: clicked in her normal body she says her line of the time of day; in a housework body she asks first (slap or kiss)
        [Fact]
        public void ClickHeroine_NormalBodyTalks_HouseworkBodyAsksYesOrNo()
        {
            var game = TestHost.StartPlay();
            NextUntil<NormalAsamiBody>(game, CharacterID.Asami);
            ClickHer(game, CharacterID.Asami);
            // her line of the time of day when she answers (a story of her bubble read first may have passed the time)
            var line = LocalizeManager.LocalizeText($"Asami.Talk.{TimeManager.Instance.CurrentTime}");
            var look = Host.Game.Look();
            Assert.True(look.Contains("HeroineDialogueUI/Panel/Text: " + line), look);
            game.Run("click Main/Canvas/CommonUI/HeroineDialogueUI/Panel", "wait 2");

            NextUntil<HouseworkAsamiBody>(game, CharacterID.Asami);
            ClickHer(game, CharacterID.Asami);
            Assert.DoesNotContain("HeroineDialogueUI/Panel/Text", Host.Game.Look());
            game.Run("click Main/Canvas/InteractionSelectPopup/Yes", "wait 2");
            Assert.Contains("HeroineDialogueUI/Panel/Text: " + LocalizeManager.LocalizeText("Asami.Talk.SlapOpen"), Host.Game.Look());
        }

        const string Menu = "Main/Canvas/CommonUI/BubbleInteractionUI/Panel";

        // Goes to her, points at her (her bubble shows) and clicks the bubble: her menu opens
        internal static void OpenMenu(Host.Game game, CharacterID id)
        {
            var path = Visit(game, id);
            game.Run($"hover {path}", $"click {path}/Bubble", "wait 1");
        }

        // Next time slots through the night to the next morning, reading the scenes the time starts
        internal static void NextDay(Host.Game game)
        {
            var day = TimeManager.Instance.CurrentDay;
            game.Sleep();
            Assert.Equal(day + 1, TimeManager.Instance.CurrentDay);
        }

        // B7-2, B7-4: her bubble's menu plays her talk once a day; each answer fills the gauge anew and raises her favour,
        // past three talks, as the heroine summary shows; End closes the talk
        [Fact]
        public void TalkEvent_FromHerMenuOnceADay_FavourRisesPastThreeInTheSummary()
        {
            var game = TestHost.StartPlay();
            for (int day = 1; day <= 4; day++)
            {
                game.Run(Next, "wait 2");
                game.ReadScenario();
                OpenMenu(game, CharacterID.Takane);
                game.Run($"click {Menu}/Selections/Interaction.Talk", "wait 2",
                    "click Main/Canvas/TakaneTalk/Module/Answers/TalkSelectionButton(Clone)/Two", "wait 5", "click Main/Canvas/TakaneTalk/Module/End", "wait 1");
                Assert.DoesNotContain("TakaneTalk", Host.Game.Look()); // End closes her talk
                Assert.Equal(day, Data.Favor);
                Assert.Equal(1, Data.TodayTalkCount);
                if (day == 1)
                {
                    OpenMenu(game, CharacterID.Takane);
                    game.Run($"click {Menu}/Selections/Interaction.Talk", "wait 2", $"click {Menu}/Dim", "wait 1");
                    Assert.Equal((1, 1), (Data.Favor, Data.TodayTalkCount));
                }
                NextDay(game);
            }

            game.Run("click Main/Canvas/CommonUI/HUD/BottomBar/Panel/Heroine", "wait 1");
            var look = Host.Game.Look();
            Assert.Contains($"Main/Canvas/CommonUI/HeroineInfoUI/Panel/Takane/Favor: 4 / {TakaneCharacter.FavorLimit}", look);
            Assert.Contains($"HeroineInfoUI/Panel/Takane/FavorBar [slider] {4f / TakaneCharacter.FavorLimit:0.##}", look);
        }

        // B7-3: with no gift held her gift window is empty; a bought teddy bear given raises her favour once a day
        [Fact]
        public void Gift_FromHerMenu_EmptyWithoutGifts_ThenTheBoughtBearRaisesFavourOncePerDay()
        {
            var game = TestHost.StartPlay();
            game.Run(Next, "wait 2");
            game.ReadScenario();
            OpenMenu(game, CharacterID.Takane);
            game.Run($"click {Menu}/Selections/Interaction.Gift", "wait 2");
            Assert.Contains("Main/Canvas/GiftUI/Empty/Text", Host.Game.Look());
            game.Run("click Main/Canvas/GiftUI/Close", "wait 1");

            CostManager.Instance.SetCost(CostID.Gold, 1000);
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/ConvenienceStore", "wait 1", "click Main/Spots/ConvenienceStore/MainSector/Counter",
                "wait 1", "click Main/Canvas/Shops/ConvenienceStore/Tabs/Gift", "wait 1", "click Main/Canvas/Shops/ConvenienceStore/Pages/Gift/List/TeddyBear",
                "click Main/Canvas/Shops/ConvenienceStore/Pages/Gift/Counter/Plus", "click Main/Canvas/Shops/ConvenienceStore/Pages/Gift/Counter/Buy",
                "click Main/Canvas/Shops/ConvenienceStore/Back", "wait 1");
            Assert.Equal(2, DataRepositoryManager.Instance.GetItemData(ItemID.TeddyBear).IHave);
            var before = Data.Favor;
            string[] gift = { $"click {Menu}/Selections/Interaction.Gift", "wait 2", "click Main/Canvas/GiftUI/Lines/GiftSlotLine(Clone)/Slot1", "click Main/Canvas/GiftUI/Info/Gift", "wait 2" };

            OpenMenu(game, CharacterID.Takane);
            game.Run(gift);
            Assert.Equal(before + ItemManager.Instance.GiftIncreaseAmount(ItemID.TeddyBear), Data.Favor);
            Assert.Equal(1, DataRepositoryManager.Instance.GetItemData(ItemID.TeddyBear).IHave);
            Assert.Contains("HeroineDialogueUI/Panel/Text: " + TakaneCharacter.CharacterBody.GiftReactionDialogueDatas[0].Text, Host.Game.Look());

            game.Run("click Main/Canvas/CommonUI/HeroineDialogueUI/Panel", "wait 2");
            OpenMenu(game, CharacterID.Takane);
            game.Run(gift);
            Assert.Equal(1, DataRepositoryManager.Instance.GetItemData(ItemID.TeddyBear).IHave);
            Assert.Equal(1, Data.TodayGiftCount);

            // the last bear the next day; the day after, her menu offers none and the gift button gives nothing
            for (int day = 0; day < 2; day++)
            {
                NextDay(game);
                before = Data.Favor;
                OpenMenu(game, CharacterID.Takane);
                game.Run(gift);
                game.Run("click Main/Canvas/CommonUI/HeroineDialogueUI/Panel", "wait 2", "click Main/Canvas/GiftUI/Close", "wait 1");
            }
            Assert.Equal(0, DataRepositoryManager.Instance.GetItemData(ItemID.TeddyBear).IHave);
            Assert.Equal(before, Data.Favor);
            Assert.False(Host.Game.Require("Main/Canvas/GiftUI/Lines/GiftSlotLine(Clone)/Slot1").activeSelf);
        }

        // B7-7: Takane's mart date lifts her favour to its limit: a couple, her couple event waits in her event bubble; the
        // game saved and loaded from the title, it waits there again from the next time slot and plays when she is clicked
        [Fact]
        public void Couple_FavourAtTheLimitAfterHerDate_SavedAndLoaded_HerCoupleEventPlaysOnHerClick()
        {
            var game = DateTests.StartUntilDateWish(CharacterID.Takane, 20000);
            var manager = CharacterManager.Instance;
            Assert.False(manager.IsCouple(CharacterID.Takane));
            game.Run($"click {Visit(game, CharacterID.Takane)}", "wait 1", "click Main/Canvas/DateScene/Ask/Yes", "wait 3");
            for (int i = 0; i < 60 && DateTests.Wishes(CharacterID.Takane); i++) game.Run("click Main/Canvas/DateScene/Panel/Next", "wait 3");

            Assert.Equal(TakaneCharacter.FavorLimit, Data.Favor);
            Assert.True(manager.IsCouple(CharacterID.Takane));
            Assert.Equal(1, manager.CoupleCount());
            Assert.True(EventManager.Instance.IsActivated(EventID.HeroineCoupleEvent_ShioAndTakane));

            const string ui = "Main/Canvas/CommonUI";
            game.Run($"click {ui}/HUD/SettingButton", $"click {ui}/SettingUI/Save", $"click {ui}/SaveUI/Panel/Slot1", $"click {ui}/SaveUI/Close",
                $"click {ui}/HUD/SettingButton", $"click {ui}/SettingUI/GoTitle", "wait 6", "key Return", "wait 6",
                "click Title/Canvas/Menu/LoadGame", "click Title/Canvas/LoadUI/Panel/Slot1", "wait 3", Next, "wait 2");
            game.ReadScenario();
            ClickPastStories(game, CharacterID.Takane);   // her favour stories wait in her bubble too
            game.ReadScenario();
            Assert.Equal(EventState.Complete, EventManager.LoadState(EventID.HeroineCoupleEvent_ShioAndTakane));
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
