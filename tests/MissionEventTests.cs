using System.Linq;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using Obmelia.PlayScene.Mission;
using Xunit;

namespace Obmelia.Tests
{
    using GameSystem = Obmelia.PlayScene.GameSystem;

    // Missions (list, heroine requests, the shrine treasure story, rewards) and the event driver
    public class MissionEventTests
    {
        /// <summary>
        /// Ends the current time slot.
        /// </summary>
        const string Next = "click Main/Canvas/TimeUI/NextTime";

        static MissionManager Missions => MissionManager.Instance;
        static Tuning.Character.Enemy.Option.AsamiEventFlags Flags => Tuning.Character.Enemy.Option.SaveData.SaveAsamiEvent;

        // Clicks through the scenario texts shown
        static void Read(Host.Game game, int lines)
        {
            // Each line gets half a second to show before Return moves on. The last wait lets the
            // scene close.
            for (int i = 0; i < lines; i++) game.Run("wait 0.5", "key Return");
            game.Run("wait 2");
        }

        /// <summary>
        /// A new game plus its first slot's six-line scene, which finishes Treasure_Start and the
        /// Haruko meeting.
        /// </summary>
        static Host.Game StartStory()
        {
            var game = TestHost.StartPlay();
            game.Run(Next, "wait 2");
            Read(game, 6);
            return game;
        }

        [Fact]
        public void TreasureStory_BeginsWithANewGame_AndItsStepsPlayWhenTimePasses()
        {
            var game = TestHost.StartPlay();
            // The story is already activated before any time passes.
            Assert.Equal(MissionState.Activated, MissionManager.GetState(MissionID.Treasure_Start));

            game.Run(Next, "wait 2");
            Read(game, 6);

            Assert.True(Missions.HasFinished(MissionID.Treasure_Start));
            Assert.True(Missions.HasFinished(MissionID.Treasure_Meet_Haruko));
            Assert.DoesNotContain(TestHost.Warnings, w => w.Contains("no object for character")); // Haruko stands in her scene
            var gallery = ScenarioManager.Instance.Engine.DataManager.SettingDataManager.Scenes.List;
            // The meeting scene's gallery entry is enabled once it has played.
            Assert.True(gallery.First(g => g.Category == EventID.Mission_Treasure_Meet_Haruko.Name()).Enabled);
            // the next step waits for Ema to join the party, which nothing in the game makes her do (README)
            Assert.Equal(MissionState.None, MissionManager.GetState(MissionID.Treasure_Fix_Ema));
        }

        [Fact]
        public void MissionList_ShowsStartedMissionsButNotHiddenSteps_AndTheSelectedMissionsConditions()
        {
            var game = StartStory();

            game.Run("click Main/Canvas/CommonUI/HUD/BottomBar/Panel/Mission", "wait 1");
            var screen = Host.Game.Look();
            Assert.Contains("Treasure_Meet_HarukoTab", screen);
            // Treasure_Start is finished, but as a hidden step it gets no tab.
            Assert.DoesNotContain("Treasure_StartTab", screen);

            game.Run("click Main/Canvas/MissionUI/Panel/Tabs/Treasure_Meet_HarukoTab", "wait 1");
            screen = Host.Game.Look();
            Assert.Contains($"TreasureContent/Name: {LocalizeManager.LocalizeText("Mission.Treasure_Meet_Haruko")}", screen);
            Assert.Contains(LocalizeManager.LocalizeText("Mission.Treasure_Meet_Haruko.Goal"), screen);
            Assert.True(Host.Game.Require("Main/Canvas/MissionUI/Panel/TreasureContent/Conditions/ConditionPrefab(Clone)/Done").activeInHierarchy);

            // closing the window brings back the bottom bar that hid itself
            game.Run("click Main/Canvas/MissionUI/Dim", "wait 1");
            Assert.False(Host.Game.Require("Main/Canvas/MissionUI").activeSelf);
            Assert.True(Host.Game.Require("Main/Canvas/CommonUI/HUD/BottomBar/Panel").activeInHierarchy);
        }

        [Fact]
        public void FindRabbit_BeginsAtTheNextSlot_AndEndsWhenThePlayerTalksToTheParty()
        {
            var game = TestHost.StartPlay();
            game.Run(Next, "wait 2");
            Read(game, 6);
            // The first slot only activates the request. It runs from the second slot on.
            Assert.Equal(MissionState.Activated, MissionManager.GetState(MissionID.Mio_Find_Rabbit_1));
            game.Run(Next, "wait 2");
            Assert.Equal(MissionState.Running, MissionManager.GetState(MissionID.Mio_Find_Rabbit_1));

            game.Run($"click {HeroineTests.Visit(game, CharacterID.Mio)}", "wait 1");
            Read(game, 2);

            Assert.True(Missions.HasFinished(MissionID.Mio_Find_Rabbit_1));
            // Her event changes Mio's clothes code to 1.
            Assert.Equal(1, GameSystem.Instance.GameData.EditCharacterData(CharacterID.Mio).ClothesCode);
            Assert.Equal(EventState.Complete, EventManager.Instance.GetState(EventID.Mission_Mio_Find_Rabbit_1));
            Assert.Contains("Main/Canvas/PlayerUI/Name: Yuki", Host.Game.Look());   // the event took the player home and shows the card
        }

        // Clicks Mio (she takes the items the bag holds) and reads her scene through
        internal static void HandOverToMio(Host.Game game, int wait = 15)
        {
            // The default 15 seconds gives her hand-over scene time to start before one scenario
            // is read.
            game.Run($"click {HeroineTests.Visit(game, CharacterID.Mio)}", $"wait {wait}");
            game.ReadScenario(1);
        }

        static int Favor(CharacterID id) => DataRepositoryManager.Instance.GetCharacterData(id).Favor;

        // Buys the teddy bears she needs at the store and gives her one a day from her bubble menu (a gift raises her favour
        // once a day), sleeping in between, until her favour reaches the amount
        internal static void GiveBears(Host.Game game, CharacterID id, int favor)
        {
            // For example, with 10 favour a bear, going from 0 to 30 buys (30 - 0 + 4) / 10 = 3
            // bears (integer division).
            int bears = (favor - Favor(id) + 4) / ItemManager.Instance.GiftIncreaseAmount(ItemID.TeddyBear);
            BuyBears(game, bears);
            // At most bears + 1 days. Day 0 gives without sleeping, and the loop stops as soon as
            // the favour is reached. If the bears run out first, the assertion below fails.
            for (int day = 0; day <= bears && Favor(id) < favor; day++)   // (a gift on a day she had one is refused)
            {
                if (day > 0) HeroineTests.NextDay(game);
                GiveBear(game, id);
            }
            Assert.True(Favor(id) >= favor);
        }

        // The gold for them, as earned by fishing and selling; the bears bought at the store's gift tab
        static void BuyBears(Host.Game game, int bears)
        {
            const string shop = "Main/Canvas/Shops/ConvenienceStore";
            // Sets the gold to exactly 350 a bear, replacing whatever the player had.
            CostManager.Instance.SetCost(CostID.Gold, bears * 350);
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/ConvenienceStore", "wait 1", "click Main/Spots/ConvenienceStore/MainSector/Counter",
                "wait 1", $"click {shop}/Tabs/Gift", "wait 1", $"click {shop}/Pages/Gift/List/TeddyBear");
            // The Plus clicks raise the counter bears - 1 times from its first value. With one
            // bear or fewer there are no clicks, and Buy takes what the counter shows.
            for (int i = 1; i < bears; i++) game.Run($"click {shop}/Pages/Gift/Counter/Plus");
            game.Run($"click {shop}/Pages/Gift/Counter/Buy", $"click {shop}/Back", "wait 1");
        }

        // A bear from her bubble's menu
        static void GiveBear(Host.Game game, CharacterID id)
        {
            HeroineTests.OpenMenu(game, id);
            game.Run("click Main/Canvas/CommonUI/BubbleInteractionUI/Panel/Selections/Interaction.Gift", "wait 2",
                "click Main/Canvas/GiftUI/Lines/GiftSlotLine(Clone)/Slot1", "click Main/Canvas/GiftUI/Info/Gift", "wait 2",
                "click Main/Canvas/CommonUI/HeroineDialogueUI/Panel", "wait 2");
        }

        // Mio's first request played through: at the second slot the player talks to her
        internal static void FindRabbit(Host.Game game)
        {
            // The first slot's six-line scene activates the request, the second slot sets it
            // running, and talking to her then finishes it.
            game.Run(Next, "wait 2");
            Read(game, 6);
            game.Run(Next, "wait 2");
            game.Run($"click {HeroineTests.Visit(game, CharacterID.Mio)}", "wait 1");
            Read(game, 2);
            Assert.True(Missions.HasFinished(MissionID.Mio_Find_Rabbit_1));
        }

        [Fact]
        public void KitchenBug_EndsAfterThePlayerSquashesTheBugs()
        {
            var game = TestHost.StartPlay();
            FindRabbit(game);
            GiveBears(game, CharacterID.Mio, MioKitchenBugMission.NeedFavor);
            // the bugs show when the player walks in while no heroine stands in the kitchen (BugFloor.Show hides them for good
            // otherwise): time goes on till the kitchen is empty
            const string floor = "Main/Spots/Home/Kitchen/BugFloor";
            // A heroine counts as in the kitchen when her object is active and sits under the
            // kitchen's path.
            static bool InKitchen() => CharacterManager.Instance._characters.Values.Any(h => h.gameObject.activeSelf && Host.Game.PathOf(h.gameObject).StartsWith("Main/Spots/Home/Kitchen/"));
            // i == 0 makes at least one slot pass even if the kitchen is already empty. The loop
            // is capped at 12 slots.
            for (int i = 0; i < 12 && (i == 0 || InKitchen()); i++)
            {
                // Day and night are read before the slot ends, so a night slot is played through
                // PlayNight with the day it began on.
                var (day, night) = (TimeManager.Instance.CurrentDay, TimeManager.Instance.CurrentTime == TimeID.Night);
                game.Run(Next, "wait 2");
                if (night) game.PlayNight(day); else game.ReadScenario();
            }
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Home", "wait 1", "click Main/Spots/Home/MiniMap/Kitchen", "wait 1");
            // Walking into the kitchen while it is empty is what makes the mission
            // start-effective.
            Assert.True(MissionManager.HasStartEffective(MissionID.Mio_Kitchen_Bug));
            game.Run($"click {floor}", "wait 1", "click Main/Canvas/CommonUI/Popups/SelectionPopup/Content/Buttons/Yes", "wait 2");
            // Squashes the three bugs of the extermination game.
            for (int i = 1; i <= 3; i++) game.Run($"click Main/Canvas/MiniGames/ExterminationBug/Content/Bug{i}");
            game.Run("wait 8");
            for (int i = 0; i < 3; i++) game.Run("click Main/Canvas/CommonUI/DialogueUI", "wait 1");
            game.Run("wait 5");
            // her end scene: she smiles, says her lines, then relaxes
            Assert.True(Host.Game.Require("Main/Events/Mission_Mio_Kitchen_Bug_End/SmileMio").activeSelf);
            for (int i = 0; i < 4; i++) game.Run("wait 0.5", "key Return", "click Main/Canvas/CommonUI/DialogueUI");
            game.Run("wait 3");

            Assert.True(Missions.HasFinished(MissionID.Mio_Kitchen_Bug));
            Assert.True(Host.Game.Require("Main/Canvas/RewardPopup").activeInHierarchy);
            // Closing her lines swaps the smiling Mio for the relaxed one while the reward popup
            // shows.
            Assert.False(Host.Game.Require("Main/Events/Mission_Mio_Kitchen_Bug_End/SmileMio").activeSelf);
            Assert.True(Host.Game.Require("Main/Events/Mission_Mio_Kitchen_Bug_End/RelaxedMio").activeSelf);

            // her scene is over: the time goes on
            var time = TimeManager.Instance.CurrentTime;
            game.Run("click Main/Canvas/RewardPopup/Panel/Content/Close", "wait 1", Next, "wait 2");
            // The slot only moves on once the reward popup is closed.
            Assert.NotEqual(time, TimeManager.Instance.CurrentTime);
        }

        // The kitchen floor's bugs hide while a heroine stands in the kitchen, and show again when the player walks into it empty
        [Fact]
        public void BugFloor_HiddenWhileAHeroineIsInTheKitchen_ShowsAgainWhenItIsEmpty()
        {
            var game = TestHost.StartPlay();
            const string floor = "Main/Spots/Home/Kitchen/BugFloor";
            static bool InKitchen() => CharacterManager.Instance._characters.Values.Any(h => h.gameObject.activeSelf && Host.Game.PathOf(h.gameObject).StartsWith("Main/Spots/Home/Kitchen/"));
            bool seenHidden = false;
            // Stops once the floor has been seen hidden and the kitchen has then emptied, or after
            // 15 slots.
            for (int i = 0; i < 15 && !(seenHidden && !InKitchen()); i++)
            {
                var (day, night) = (TimeManager.Instance.CurrentDay, TimeManager.Instance.CurrentTime == TimeID.Night);
                game.Run(Next, "wait 2");
                if (night) game.PlayNight(day); else game.ReadScenario();
                // Leaving and walking back in makes the floor check its show rule again on entry.
                game.Run("click Main/Spots/Home/MiniMap/LivingRoom", "wait 1", "click Main/Spots/Home/MiniMap/Kitchen", "wait 1");
                if (InKitchen()) { Assert.False(Host.Game.Require(floor).activeInHierarchy); seenHidden = true; }
            }
            Assert.True(seenHidden);
            Assert.True(Host.Game.Require(floor).activeInHierarchy);
        }

        // Asami's first request opens with the game, begins with her star scene at the next slot and ends when the player
        // plays her galaxy star at night (her room's star object)
        [Fact]
        public void GalaxyStar_BeginsWithHerScene_EndsWhenHerStarIsPlayedAtNight()
        {
            var game = TestHost.StartPlay();
            game.Run(Next, "wait 2");
            game.ReadScenario(1);
            Assert.Equal(MissionState.Activated, MissionManager.GetState(MissionID.Asami_Galaxy_Star));
            // Eight seconds let her start scene reach the space ship game.
            game.Run(Next, "wait 8");
            // her start scene ends in the space ship game, which ends by itself
            Assert.True(Flags.IsGalaxyStarStartEvent);
            Assert.Equal(MiniGameID.AsamiRoomSpaceShip, MiniGameManager.Instance._playingMiniGame);
            // The mini game runs outside event mode.
            Assert.False(EventManager.Instance.IsEventMode);
            // Twelve seconds let the space ship game end by itself before its closing scene is
            // read.
            game.Run("wait 12");
            game.ReadScenario(1);
            Assert.Equal(EventState.Complete, EventManager.Instance.GetState(EventID.Mission_Asami_Galaxy_Star_Start));
            Assert.Equal(MissionState.Running, MissionManager.GetState(MissionID.Asami_Galaxy_Star));

            // Her star can only be played at night, so slots pass until then.
            while (TimeManager.Instance.CurrentTime != TimeID.Night) { game.Run(Next, "wait 2"); game.ReadScenario(1); }
            // Two clicks on the alien, then twelve seconds for the UFO game to end.
            game.Run("click Main/Spots/Home/AsamiRoom/AsamiRoomGalaxyStar", "wait 5",
                "click Main/Canvas/MiniGames/UFO/Content/Alien", "click Main/Canvas/MiniGames/UFO/Content/Alien", "wait 12");
            game.ReadScenario(1);
            Assert.Equal(EventState.Complete, EventManager.Instance.GetState(EventID.Mission_Asami_Galaxy_Star_End));
            Assert.True(Flags.IsGalaxyStarEndEvent);
            // Once complete, the end event is no longer activated, so it cannot play again.
            Assert.False(EventManager.Instance.IsActivated(EventID.Mission_Asami_Galaxy_Star_End));
            Assert.Equal(MissionState.Rewarded, MissionManager.GetState(MissionID.Asami_Galaxy_Star));
            // the mission window marks it done: its condition's mark and its tab's done background
            game.Run("click Main/Canvas/CommonUI/HUD/BottomBar/Panel/Mission", "wait 1", "click Main/Canvas/MissionUI/Panel/Tabs/Asami_Galaxy_StarTab", "wait 2");
            Assert.Contains("HeroineContent/Conditions/ConditionPrefab(Clone)/Done: Done", Host.Game.Look());
            var tab = Host.Game.Require("Main/Canvas/MissionUI/Panel/Tabs/Asami_Galaxy_StarTab").GetComponent<Obmelia.PlayScene.CommonUI.MissionTabItem>();
            Assert.Equal(tab._heroineBGSprite, tab._bgImage.sprite);
        }

        // Mio's click offers her game mission's step once: the journal line and her bug scene, then her plain talk
        [Fact]
        public void MioGameMission_HerClickOffersItsStepOnce()
        {
            var game = StartStory();
            HeroineTests.NextUntil<NormalMioBody>(game, CharacterID.Mio);
            // Collects eight screens while pressing Return, so lines that pass quickly are still
            // caught.
            string Click()
            {
                string shown = "";
                HeroineTests.ClickHer(game, CharacterID.Mio); // a mission's talk that takes her click is read first
                for (int i = 0; i < 8; i++) { shown += Host.Game.Look(); game.Run("key Return", "wait 0.5"); }
                return shown;
            }
            var first = Click();
            Assert.Contains("MessageWindow/Text: A new mission is added to the mission journal.", first);
            Assert.Contains("there's a bug in the kitchen!", first);
            var second = Click();
            Assert.DoesNotContain("mission journal", second);
            Assert.Contains("Can you help me search?", second);
        }

        // Asami's second request opens once her star was played and her favour (a bear and a talk a day) reaches its need:
        // at the next slot her lend-me scene and her start scene play
        [Fact]
        public void BorrowMoney_OpensAfterHerStarAtThirtyFavour_HerScenesPlay()
        {
            var game = TestHost.StartPlay();
            const string menu = "Main/Canvas/CommonUI/BubbleInteractionUI/Panel/Selections";
            // Bears are bought first, while the player still has the whole day for the store.
            BuyBears(game, 5);
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Home", "wait 2");

            game.Run(Next, "wait 2");
            game.ReadScenario(1);
            // Twenty seconds cover her star start scene and the space ship game it ends in.
            game.Run(Next, "wait 20");
            game.ReadScenario(1);
            while (TimeManager.Instance.CurrentTime != TimeID.Night) { game.Run(Next, "wait 2"); game.ReadScenario(1); }
            game.Run("click Main/Spots/Home/MiniMap/AsamiRoom", "wait 2", "click Main/Spots/Home/AsamiRoom/AsamiRoomGalaxyStar", "wait 5",
                "click Main/Canvas/MiniGames/UFO/Content/Alien", "click Main/Canvas/MiniGames/UFO/Content/Alien", "wait 12");
            game.ReadScenario(1);

            Assert.Equal(MissionState.Rewarded, MissionManager.GetState(MissionID.Asami_Galaxy_Star));

            // each day, at the first slot she is up: a bear, then a talk
            for (int day = 0; day < 6 && Favor(CharacterID.Asami) < AsamiBorrowMoneyMission.NeedFavor; day++)
            {
                HeroineTests.NextDay(game);
                HeroineTests.OpenMenu(game, CharacterID.Asami);
                // Gift appears in her menu only at a slot where she is up, so up to three slots
                // pass until it does.
                for (int slot = 0; slot < 3 && !Host.Game.Look().Contains($"{menu}/Interaction.Gift"); slot++)
                {
                    game.Run(Next, "wait 2");
                    game.ReadScenario(1);
                    HeroineTests.OpenMenu(game, CharacterID.Asami);
                }
                GiveBear(game, CharacterID.Asami);
                HeroineTests.OpenMenu(game, CharacterID.Asami);
                // Her talk is answered with the first choice.
                game.Run($"click {menu}/Interaction.Talk", "wait 2", "click Main/Canvas/TalkEvents/Dialogue/Panel/Answer1", "wait 5");
            }
            Assert.True(Favor(CharacterID.Asami) >= AsamiBorrowMoneyMission.NeedFavor);
            // Reaching the favour does not start the request by itself. It stays None until the
            // next slot.
            Assert.Equal(MissionState.None, MissionManager.GetState(MissionID.Asami_Borrow_Money));

            game.Run(Next, "wait 2");
            string shown = "";
            // Both of her scenes play back to back, so 40 half-second steps gather every screen
            // shown.
            for (int i = 0; i < 40; i++) { game.Run("wait 0.5"); shown += Host.Game.Look(); game.Run("key Return"); }
            Assert.Contains("could you lend me some money?", shown);
            Assert.Contains("Catch five sharks for me?", shown);
            Assert.True(MissionManager.IsRunning(MissionID.Asami_Borrow_Money));
        }
    }
}
