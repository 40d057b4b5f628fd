/*
 * Plays beach fishing through the host's commands and checks the outcome. StartFishing begins a
 * game, zeroes today's catch count and sets every rank's catch rate to one value: 1 makes a hook
 * always land and 0 makes it always miss. It then walks to the fishing sector, pages through the
 * tutorial and sits on the chair. Each case throws, clicks the water with timed waits between, and
 * reads the results. It checks the bait state on the Fishing component, the catch records in
 * DataRepositoryManager, vitality and gold in CostManager, and text in Game.Look. The save case
 * reads the slot files back through PlatformConnector and parses them as JSON.
 */
using System.Linq;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Beach.FishingSector;
using Obmelia.PlayScene.Content.Fishing;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Obmelia.Tests
{
    // Fishing at the beach (throw, bite, hook, catch), the catch result card and its sale, the fish book
    public class FishingTests
    {
        /// <summary>
        /// Sitting on the chair starts a session; Throw and Water are its two inputs, and Exit
        /// leaves the chair.
        /// </summary>
        const string Chair = "click Main/Spots/Beach/FishingSector/Chair";
        const string Throw = "click Main/Canvas/BeachFishingUI/Panel/Throw";
        const string Water = "click Main/BeachFishing/Water";
        const string Exit = "click Main/Canvas/BeachFishingUI/Panel/Exit";

        static Host.Game StartFishing(float catchRate)
        {
            var game = TestHost.StartPlay();
            PlayData.TodayClearFishingCount = 0;
            // ToList copies the keys first, because writing a dictionary entry while enumerating
            // its own Keys collection throws.
            foreach (var rank in Fishing.CatchRates.Keys.ToList()) Fishing.CatchRates[rank] = catchRate;
            GoToFishingSector(game);
            game.Run(Chair, "wait 1");
            return game;
        }

        // The player's way to the fishing sector: map, Beach, the sector button, the tutorial paged through (it plays on each visit)
        static void GoToFishingSector(Host.Game game, bool readTutorial = true)
        {
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Beach", "wait 1", "click Main/Canvas/SpotUI/Sector1", "wait 2");
            // Passing false leaves the tutorial open, so a case can inspect it before paging
            // through.
            if (readTutorial) ReadTutorial(game);
        }

        static void ReadTutorial(Host.Game game)
        {
            foreach (var _ in FishingTutorial.PageKeys) game.Run($"click {FishingTutorial.SceneName}/Canvas/Tutorial/Next");
            game.Run("wait 1");
        }

        /// <summary>
        /// Sums CatchAmount over every fish record, so this counts all catches of the game, not
        /// those of one kind.
        /// </summary>
        static int Caught => DataRepositoryManager.Instance.GetFishingDatas().Values.Sum(dto => dto.CatchAmount);

        /// <summary>
        /// Looked up again on each use, so it always reads the Fishing component the scene holds at
        /// that moment.
        /// </summary>
        static Fishing Beach => Host.Game.Require("Main/BeachFishing").GetComponent<Fishing>();

        [Fact]
        public void ThrowAndHookWhileTheFishBites_CatchesItAndShowsItsCard()
        {
            var game = StartFishing(1f);
            var vitality = CostManager.Instance.GetHaveAmount(CostID.Vitality);

            // Two seconds after the throw the bait rests near a fish. Target is cast to Fish so
            // its ID can be read.
            game.Run(Throw, "wait 2");
            Assert.Equal(BaitState.STOP_NEAR_TARGET, Beach.State);
            var fish = (Fish)Beach.Target;
            // Clicking the water while the fish is near hooks it. Five seconds cover the pull-in
            // and the result card.
            game.Run(Water, "wait 5");

            Assert.Equal(1, Caught);
            Assert.Equal(1, DataRepositoryManager.Instance.GetFishingData(fish.ID).CatchAmount);
            // One catch costs NeedVitality once; the same amount shows in CostManager and in the
            // HUD text.
            Assert.Equal(vitality - Fishing.NeedVitality, CostManager.Instance.GetHaveAmount(CostID.Vitality));
            Assert.Contains($"Main/Canvas/CommonUI/HUD/Cost/Vitality: {vitality - Fishing.NeedVitality}", Host.Game.Look());
            Assert.Equal(1, PlayData.TodayClearFishingCount);
            Assert.Contains(LocalizeManager.LocalizeText($"FISH_{fish.ID}"), Host.Game.Look());
            Assert.Equal(BaitState.NONE, Beach.State);

            game.Run("click Main/Canvas/BeachFishingResult/Panel/Card/Close", "wait 1");
            Assert.False(Host.Game.Require("Main/Canvas/BeachFishingResult/Panel").activeSelf);

            // up from the chair the water throws nothing
            game.Run(Exit, "wait 1", Water, "wait 2");
            // Leaving the chair and clicking the water neither throws nor charges vitality a
            // second time.
            Assert.Equal(BaitState.NONE, Beach.State);
            Assert.Equal(vitality - Fishing.NeedVitality, CostManager.Instance.GetHaveAmount(CostID.Vitality));

            // the catch is sold at the fisher house for its price
            var item = FishingHandler.Instance.GetFishData(fish.ID).ItemID;
            int gold = CostManager.Instance.GetHaveAmount(CostID.Gold);
            const string sell = "Main/Canvas/Shops/FisherHouse/Pages/Sell";
            // Clicking the fish's item in the sell list opens its counter with the fish's
            // localized description.
            game.Run("click Main/Canvas/FisherHouseButton", "wait 1", $"click {sell}/List/{item}");
            var shown = Host.Game.Look();
            Assert.Contains("Main/Canvas/Shops/FisherHouse/Tabs/Sell/Label: Sell", shown);
            Assert.Contains($"{sell}/Counter/Description: {LocalizeManager.LocalizeText($"FISH_{fish.ID}_DESC")}", shown);
            game.Run($"click {sell}/Counter/Sell");
            // Selling the only fish caught leaves none held and adds exactly Price(item) gold.
            Assert.Equal(0, ItemManager.Instance._concreteItems[item].HaveCount);
            Assert.Equal(gold + ItemManager.Instance.Price(item), CostManager.Instance.GetHaveAmount(CostID.Gold));
        }

        // the water clicked again while the hooked fish is pulled in throws nothing: the fishing comes back to rest and the next throw bites
        [Fact]
        public void WaterClickedAgainDuringTheCatch_ThrowsNothing_AndTheNextThrowBites()
        {
            var game = StartFishing(1f);
            var vitality = CostManager.Instance.GetHaveAmount(CostID.Vitality);

            // The second water click comes half a second into the pull-in. It still yields one
            // catch and one vitality charge, and the state returns to NONE.
            game.Run(Throw, "wait 2", Water, "wait 0.5", Water, "wait 5", "click Main/Canvas/BeachFishingResult/Panel/Card/Close", "wait 1");
            Assert.Equal(1, Caught);
            Assert.Equal(BaitState.NONE, Beach.State);
            Assert.Equal(vitality - Fishing.NeedVitality, CostManager.Instance.GetHaveAmount(CostID.Vitality));

            game.Run(Throw, "wait 2");
            Assert.Equal(BaitState.STOP_NEAR_TARGET, Beach.State);
        }

        // the saved fish of a slot's file
        static int CaughtIn(int slotID)
        {
            // The slot file's JSON holds, under the FishData key, a string that is itself JSON,
            // hence the second Parse. Each property's CatchAmount is summed: two records of 1 give
            // 2.
            var json = Newtonsoft.Json.Linq.JObject.Parse(PlatformConnector.Load(string.Format(SaveManager.SaveFileFormat, slotID)));
            return Newtonsoft.Json.Linq.JObject.Parse((string)json[DataRepositoryManager.DataKey.FishData]).Properties().Sum(fish => (int)fish.Value["CatchAmount"]);
        }

        [Fact]
        public void Catch_SavesTheGameIntoTheSlotItWasLoadedFrom_AndNoOther()
        {
            // A fresh data path, so no slot file from another game is seen.
            var path = TestHost.NewDataPath();
            var game = TestHost.StartPlay("Yuki", path);
            GoToFishingSector(game);
            game.Run(Chair, "wait 1", Throw, "wait 2", Water, "wait 5");
            Assert.Equal(1, Caught);
            Assert.Null(SaveManager.GetSaveSlotData(0)); // a new game has no slot of its own yet
            // The same one-catch game is saved into both Slot1 and Slot2 (indices 0 and 1).
            game.Run("click Main/Canvas/BeachFishingResult/Panel/Card/Close", "click Main/Canvas/CommonUI/HUD/SettingButton",
                "click Main/Canvas/CommonUI/SettingUI/Save", "click Main/Canvas/CommonUI/SaveUI/Panel/Slot1", "click Main/Canvas/CommonUI/SaveUI/Panel/Slot2");
            // Slot1's file text is kept so it can be compared byte for byte after the later catch.
            var slot1 = PlatformConnector.Load(string.Format(SaveManager.SaveFileFormat, 0));

            game = TestHost.Start(path);
            // Loading Slot2 makes index 1 the current slot. The second catch must show up in that
            // file (CaughtIn(1) is 2) and leave index 0 unchanged.
            game.Run("key Return", "wait 6", "click Title/Canvas/Menu/LoadGame", "click Title/Canvas/LoadUI/Panel/Slot2", "wait 3");
            GoToFishingSector(game);
            game.Run(Chair, "wait 1", Throw, "wait 2", Water, "wait 5");
            Assert.Equal(2, Caught);
            Assert.Equal(2, CaughtIn(1));
            Assert.Equal(slot1, PlatformConnector.Load(string.Format(SaveManager.SaveFileFormat, 0)));
        }

        // the card up, the player leaves the chair by the sector button: the fishing ends and its card goes with it
        [Fact]
        public void CatchCardShown_TheSectorButton_EndsTheFishingAndClosesTheCard()
        {
            var game = StartFishing(1f);
            game.Run(Throw, "wait 2", Water, "wait 5");
            Assert.True(Host.Game.Require("Main/Canvas/BeachFishingResult/Panel").activeSelf);

            // The sector button, pressed with the card shown, hides both the result panel and the
            // fishing panel.
            game.Run("click Main/Canvas/SpotUI/Sector1", "wait 2");
            Assert.False(Host.Game.Require("Main/Canvas/BeachFishingResult/Panel").activeSelf);
            Assert.False(Host.Game.Require("Main/Canvas/BeachFishingUI/Panel").activeSelf);
        }

        [Fact]
        public void HookMissedByRank_TheFishEscapes()
        {
            // With every catch rate at 0 the hook misses. The fish stays in the water, so the
            // active count is still at its maximum.
            var game = StartFishing(0f);
            game.Run(Throw, "wait 2", Water, "wait 5");

            Assert.Equal(0, Caught);
            Assert.Equal(Beach._maxFishCount, Beach._activateFishes.Count);
        }

        [Fact]
        public void PullingBeforeTheBite_ReturnsTheBaitEmpty()
        {
            var game = StartFishing(1f);
            // Pulling at 0.6 seconds comes before the bait reaches the fish, so it returns with
            // nothing and the state goes back to NONE.
            game.Run(Throw, "wait 0.6", Water, "wait 6");

            Assert.Equal(0, Caught);
            Assert.Equal(BaitState.NONE, Beach.State);
        }

        [Fact]
        public void NotEnoughVitality_RefusesTheThrow()
        {
            var game = StartFishing(1f);
            // One short of the cost: the throw is refused and vitality is left as set.
            CostManager.Instance.SetCost(CostID.Vitality, Fishing.NeedVitality - 1);

            game.Run(Throw, "wait 2");

            Assert.Equal(BaitState.NONE, Beach.State);
            Assert.Equal(Fishing.NeedVitality - 1, CostManager.Instance.GetHaveAmount(CostID.Vitality));
        }

        [Fact]
        public void DailyCatchCap_RefusesTheThrowUntilTheNextDay()
        {
            var game = StartFishing(1f);
            // The day's limit is taken from the global fishing level effect, so the loop catches
            // exactly that many fish.
            var max = GameManager.GlobalFishingLevelEffect.MaxClearCount;
            for (int i = 0; i < max; i++)
            {
                // the water is fished empty: up from the chair and down again brings new fish
                if (Beach._activateFishes.Count == 0) game.Run(Exit, "wait 1", Chair, "wait 1");
                // Each round throws, hooks, waits out the pull-in and closes the card, so the next
                // throw starts from rest.
                game.Run(Throw, "wait 2", Water, "wait 5", "click Main/Canvas/BeachFishingResult/Panel/Card/Close", "wait 1");
            }
            Assert.Equal(max, Caught);
            // At the cap the throw is refused and the bait stays at NONE.
            game.Run(Throw, "wait 2");
            Assert.Equal(BaitState.NONE, Beach.State);

            // a night's sleep: the next morning the throw bites again
            game.Run(Exit, "wait 1");
            // Sleep moves the game to day 2, which resets the daily cap: the next catch brings the
            // total to max + 1.
            game.Sleep();
            Assert.Equal(2, TimeManager.Instance.CurrentDay);
            game.Run(Chair, "wait 1", Throw, "wait 2", Water, "wait 5");
            Assert.Equal(max + 1, Caught);
            // each fish in the water is counted on a time slot, two of a kind under one key
            game.Run("click Main/Canvas/BeachFishingResult/Panel/Card/Close", "wait 1", "click Main/Canvas/TimeUI/NextTime", "wait 3");
            // Values is keyed by fish kind with a count each; summed over all kinds, it equals the
            // number of active fish.
            Assert.Equal(Beach._activateFishes.Count, Beach.Values.Values.Sum(value => value.count));
        }

        [Fact]
        public void EachVisitOfTheFishingSector_PlaysTheTutorial()
        {
            var game = TestHost.StartPlay();
            GoToFishingSector(game, readTutorial: false);
            // The tutorial is its own loaded scene, showing the text of its first page key.
            Assert.True(SceneManager.GetSceneByName(FishingTutorial.SceneName).isLoaded);
            Assert.Contains(LocalizeManager.LocalizeText(FishingTutorial.PageKeys[0]), Host.Game.Look());
            // it covers the play scene: the sector can't be left (nor a story line clicked on) before its last page
            Assert.StartsWith("blocked", game.Run("click Main/Canvas/SpotUI/Sector1"));

            ReadTutorial(game);
            Assert.False(SceneManager.GetSceneByName(FishingTutorial.SceneName).isLoaded);
            // The stored flag is 1 after reading, yet the next visit below still opens the
            // tutorial.
            Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefsKey.FishingTutorial));

            // back to the main sector and in again: the tutorial plays again
            game.Run("click Main/Canvas/SpotUI/Sector1", "wait 2");
            Assert.Equal((int)SectorID.Main, SpotManager.Instance.CurrentSector);
            game.Run("click Main/Canvas/SpotUI/Sector1", "wait 2");
            Assert.True(SceneManager.GetSceneByName(FishingTutorial.SceneName).isLoaded);
            ReadTutorial(game);
            Assert.Equal((int)SectorID.SideA, SpotManager.Instance.CurrentSector);
        }

        [Fact]
        public void SeaFishing_AtThePierEndOnceUnlockSeaFishingIsLearned_CatchesASeaFish()
        {
            var game = TestHost.StartPlay();
            // Rates are set without StartFishing, so the player walks to the pier end instead of
            // sitting on the chair.
            foreach (var rank in Fishing.CatchRates.Keys.ToList()) Fishing.CatchRates[rank] = 1f;
            GoToFishingSector(game);
            game.Run("click Main/Spots/Beach/FishingSector/PierEnd", "wait 3");
            // Before the skill is learned, the pier end opens no sea fishing panel.
            Assert.False(Host.Game.Require("Main/Canvas/SeaFishingUI/Panel").activeSelf);

            CostManager.Instance.SetCost(CostID.Gold, 20);
            game.Run("click Main/Canvas/CommonUI/HUD/BottomBar/Panel/Skill", "click Main/Canvas/SkillUI/Tabs/Fishing");
            foreach (var skill in new[] { SkillID.UnlockFishingSkill, SkillID.UnlockSeaFishing })
                game.Run($"click Main/Canvas/SkillUI/Trees/Fishing/{skill}", "click Main/Canvas/SkillUI/Info/Learn");
            game.Run("click Main/Canvas/SkillUI/Close", "wait 1");
            Assert.True(SkillManager.Instance.IsLearned(SkillID.UnlockSeaFishing));

            game.Run("click Main/Spots/Beach/FishingSector/PierEnd", "wait 3");
            game.ReadScenario();   // the boat out to sea
            game.Run("click Main/Canvas/SeaFishingUI/Panel/Throw", "wait 2", "click Main/SeaFishing/Water", "wait 5");
            // Single asserts that exactly one fish kind was caught; the fish table places it at
            // Sea.
            var caught = DataRepositoryManager.Instance.GetFishingDatas().Single(pair => pair.Value.CatchAmount > 0).Key;
            Assert.Equal("Sea", FishTable.Data[caught].place);
        }

        [Fact]
        public void FishBook_ListsTheCaughtFishAndDetailsTheClickedOne()
        {
            var game = StartFishing(1f);
            game.Run(Throw, "wait 2", Water, "wait 5", "click Main/Canvas/BeachFishingResult/Panel/Card/Close", "wait 1");
            var fish = DataRepositoryManager.Instance.GetFishingDatas().Single(pair => pair.Value.CatchAmount > 0).Key;

            game.Run("click Main/Canvas/CommonUI/HUD/BottomBar/Panel/FishBook", "wait 1");
            // The book counts caught kinds over all kinds, so one catch reads 1 / the total.
            Assert.Contains($"1 / {FishingHandler.Instance._fishes.Count}", Host.Game.Look());

            // the caught fish fills the first slot of the line; the others are empty and show nothing when pressed
            const string line = "Main/Canvas/FishBook/Lines/Line(Clone)/Layout";
            game.Run($"click {line}/Slot2", "wait 1");
            // Pressing an empty slot opens no popup.
            Assert.False(Host.Game.Require("Main/Canvas/FishBook/Popup").activeSelf);

            game.Run($"click {line}/Slot1", "wait 1");
            var look = Host.Game.Look();
            Assert.Contains($"Popup/Name: {LocalizeManager.LocalizeText($"FISH_{fish}")}", look);
            Assert.Contains(FishingHandler.Instance.GetFishData(fish).Size.ToString(), look);
            // N0 groups thousands by the current culture: a price of 1200 reads 1,200 G in
            // English.
            Assert.Contains($"{FishingHandler.Instance.GetFishData(fish).SellPrice:N0} G", look);
        }
    }
}
