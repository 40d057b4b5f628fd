/*
 * Drives the play scene with hover, click, wait and key commands, then checks how the people and
 * objects at the shrine, beach, hotel and lighthouse respond: tooltips, sprites, sounds, AP and
 * gold, saved cleaning records and on-screen text. Each test starts its own play with
 * TestHost.StartPlay and reaches a spot either through Enter or by clicking the town map itself.
 * PathOf turns a found component into the hierarchy path that the commands address. The tests then
 * read live state from the singleton managers. NextTime moves the time of day on and reads through
 * any scenes it starts, which the shrine tests need between their steps.
 */
using System.Linq;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Beach.MainSector;
using Obmelia.PlayScene.Shrine.MainSector;
using Obmelia.PlayScene.Shrine.MessyMainSector;
using Obmelia.UI;
using UnityEngine;
using Xunit;

namespace Obmelia.Tests
{
    public class NpcTests
    {
        /// <summary>
        /// Searches inactive objects too, because of the true argument, and takes the first one
        /// whose object name matches, or the first of all when no name is given. First throws when
        /// nothing matches, which fails the test at the lookup.
        /// </summary>
        static string PathOf<T>(string name = null) where T : Component =>
            Host.Game.PathOf(Object.FindObjectsOfType<T>(true).First(c => name == null || c.name == name).gameObject);

        /// <summary>
        /// Looks only at the SFX sources listed as active at the moment of the call, skipping those
        /// without a clip, so it is asserted right after the click that should play the sound.
        /// </summary>
        static bool SfxPlayed(string clip) =>
            SoundPooler.Instance.ActiveAudioSources[SoundType.SFX].Any(s => s.clip != null && s.clip.name == clip);

        // The player walks to the spot on the map when the scene has the spot (its sectors show once entered) and sees its events through
        static void Enter(Host.Game game, SpotID spot)
        {
            // When the spot isn't registered the map click is skipped, but events are still read,
            // so the test goes on from the current screen.
            if (SpotManager.Instance != null && SpotManager.Instance._spots.ContainsKey(spot)) game.Run(TestHost.TownMap, $"click Main/Canvas/MapUI/{spot}", "wait 2");
            game.ReadEvents();
        }

        /// <summary>
        /// Being expression-bodied, it fetches the record again on every access, so each assert
        /// sees the current beach cleaning data.
        /// </summary>
        static BeachCleaningDTO Cleaning => DataRepositoryManager.Instance.GetBeachCleaningData();

        [Fact]
        public void ShrineKid_HoverNamesTheShrineAndClickAnswers()
        {
            var game = TestHost.StartPlay();
            Enter(game, SpotID.Shrine);
            var kid = PathOf<ShrineMainSectorKid>();
            game.Run($"hover {kid}");
            // The tooltip shows the shrine spot's localized name, not the kid's own.
            Assert.Equal(SpotID.Shrine.ToLocalization(), TooltipHelper.Text);
            game.Run($"click {kid}");
            // The enum member's name doubles as the clip name that the pooled source must be
            // playing.
            Assert.True(SfxPlayed(nameof(UISound.Type.ConfirmGeneral)));
        }

        [Fact]
        public void OfferingBox_LightsUpOnHoverAndRingsOnClick()
        {
            var game = TestHost.StartPlay();
            Enter(game, SpotID.Shrine);
            // The component is kept so its sprite fields can be compared, and PathOf resolves the
            // box through the same type search.
            var box = Object.FindObjectsOfType<ShrineOfferingBox>(true)[0];
            game.Run($"hover {PathOf<ShrineOfferingBox>()}");
            Assert.Equal(box.HighlightSprite, box._spriteRenderer.sprite);
            game.Run($"click {PathOf<ShrineOfferingBox>()}");
            Assert.True(SfxPlayed(nameof(UISound.Type.ConfirmShrine)));
            // Hovering another object takes the pointer off the box, which should bring back its
            // normal sprite.
            game.Run($"hover {PathOf<ShrineMainSectorKid>()}");
            Assert.Equal(box.NormalSprite, box._spriteRenderer.sprite);
        }

        [Fact]
        public void BeachTrash_CleaningCostsAPGivesItemsAndStopsAtTheDailyCount()
        {
            var game = TestHost.StartPlay();
            Enter(game, SpotID.Beach);
            // Two AP allows one cleaning at one AP, and the asserts below expect 2 − 1 = 1 left.
            CostManager.Instance.SetCost(CostID.AP, 2);
            game.Run($"click {PathOf<BeachTrash>("Trash1")}", "wait 3");

            // One cleaning is counted, one AP is spent, one can is given and the cleaned pile is
            // deactivated.
            Assert.Equal(1, Cleaning.CleaningCount);
            Assert.Equal(1, CostManager.Instance.GetHaveAmount(CostID.AP));
            Assert.Equal(1, DataManager.Instance.Item.UseItemCount(ItemID.Can));
            Assert.False(Object.FindObjectsOfType<BeachTrash>(true).First(t => t.name == "Trash1").gameObject.activeSelf);

            // A second pile on the same day changes neither the count nor AP, although AP is left:
            // the test expects one cleaning a day.
            game.Run($"click {PathOf<BeachTrash>("Trash2")}", "wait 3");
            Assert.Equal(1, Cleaning.CleaningCount);
            Assert.Equal(1, CostManager.Instance.GetHaveAmount(CostID.AP));
        }

        [Fact]
        public void BeachTrash_WithoutAPNothingIsCleaned()
        {
            var game = TestHost.StartPlay();
            Enter(game, SpotID.Beach);
            // With zero AP the click must neither count a cleaning nor give a can.
            CostManager.Instance.SetCost(CostID.AP, 0);
            game.Run($"click {PathOf<BeachTrash>("Trash1")}", "wait 3");
            Assert.Equal(0, Cleaning.CleaningCount);
            Assert.Equal(0, DataManager.Instance.Item.UseItemCount(ItemID.Can));
        }
    

        [Fact]
        public void BeachPeople_TheFishingOldManSaysHisLine_TheMisterWithoutABeachMissionIgnoresTheClick()
        {
            var game = TestHost.StartPlay();
            // The map is clicked directly and no events are read, so the people are clicked on the
            // bare sector.
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Beach", "wait 2");
            game.Run("click Main/Spots/Beach/MainSector/Mister", "wait 1");
            Assert.False(Active("Main/Spots/Beach/MainSector/Mister/Bubble"));
            // The beach mission has no cleared sunscreen entries, the state in which the Mister's
            // bubble is expected to stay hidden.
            Assert.Empty(GameManager.Instance.Play.MissionTransitioner.BeachMission.ClearedSunscreen);
            // no watermelon for the watermelon man, no tattoo scene seen: they don't stand there
            Assert.Contains("is hidden", game.Run("click Main/Spots/Beach/MainSector/WatermelonMan"));
            Assert.Contains("is hidden", game.Run("click Main/Spots/Beach/MainSector/TattooGuy"));

            // Moving to Sector1 opens the fishing tutorial, paged with one Next click per page key
            // before the old man can be clicked.
            game.Run("click Main/Canvas/SpotUI/Sector1", "wait 3");
            foreach (var _ in Obmelia.PlayScene.Beach.FishingSector.FishingTutorial.PageKeys) game.Run("click FishingTutorial/Canvas/Tutorial/Next");
            game.Run("click Main/Spots/Beach/FishingSector/OldMan");
            // Look lists the screen as "path: text" lines, so the bubble's text is matched
            // together with its path.
            Assert.Contains("FishingSector/OldMan/Bubble/Text: 낚시 하기 좋은 날이에요", Host.Game.Look());
        }

        [Fact]
        public void HotelPeople_TheFrontManWithoutTodaysRequestIgnoresThePlayer_TheBossShowsHisTooltipButHasNoLines()
        {
            var game = TestHost.StartPlay();
            const string hotel = "Main/Spots/Hotel";
            // A single Run call chains the map move, hover, click and wait; the front man should
            // then show no bubble and open no popup.
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Hotel", "wait 2", $"hover {hotel}/Lobby/FrontMan", $"click {hotel}/Lobby/FrontMan", "wait 1");
            Assert.False(Active($"{hotel}/Lobby/FrontMan/Bubble"));
            Assert.False(PopupManager.Instance.IsOpened);

            // The eight-second wait covers the elevator ride to the boss room before the hover.
            game.Run($"click {hotel}/Lobby/ElevatorDoor", "wait 2", "click Main/Canvas/HotelElevator/Content/BossRoom", "wait 8", $"hover {hotel}/BossRoom/Boss");
            Assert.True(Obmelia.PlayScene.Hotel.BossRoom.MainAreaManager.ToolTip.IsShown);
            Assert.Equal("test", Obmelia.PlayScene.Hotel.BossRoom.MainAreaManager.ToolTip.Text);
            game.Run($"click {hotel}/BossRoom/Boss", "wait 1");
            // Clicking the boss closes the tooltip and brings up no dialogue line.
            Assert.False(Obmelia.PlayScene.Hotel.BossRoom.MainAreaManager.ToolTip.IsShown);
            Assert.DoesNotContain("DialogueUI/Panel/Line/Text", Host.Game.Look());
        }

        [Fact]
        public void LightHousePeople_AndoInTheBackyardIsOutlinedWhilePointedAt()
        {
            var game = TestHost.StartPlay();
            const string yard = "Main/Spots/LightHouse/Backyard";
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/LightHouse", "wait 2", "click Main/Spots/LightHouse/Outside/BackyardMovePoint", "wait 3");
            // The outline is taken from the first Ando found, inactive objects included, once the
            // walk to the backyard is over.
            var outline = Object.FindObjectsOfType<Obmelia.PlayScene.LightHouse.Backyard.Ando>(true)[0]._spriteOutline;
            game.Run($"hover {yard}/Ando");
            Assert.True(outline.IsOn);
            // Hovering the move point instead turns the outline off.
            game.Run($"hover {yard}/OutsideMovePoint");
            Assert.False(outline.IsOn);
        }

        /// <summary>
        /// Fetched again on each access, like Cleaning.
        /// </summary>
        static ShrineCleaningDTO ShrineData => DataRepositoryManager.Instance.GetShrineCleaningData();
        /// <summary>
        /// The cleaning panel, whose child buttons stand for the trash pieces.
        /// </summary>
        const string ShrineUI = "Main/Canvas/ShrineCleaningUI";

        [Fact]
        public void ShrineTrash_DaytimeEachPieceCostsAPUntilTheShrineIsClean()
        {
            var game = TestHost.StartPlay();
            Enter(game, SpotID.Shrine);
            // Three AP for four pieces at one AP each, so the fourth click finds none left and
            // CleanCount stops at 3.
            CostManager.Instance.SetCost(CostID.AP, 3);
            // Clicking trash in the scene opens the panel, and the pieces are then cleaned from
            // its buttons.
            game.Run($"click {PathOf<ShrineTrash>("Leaves")}", "wait 1");
            foreach (var piece in new[] { "Leaves", "Cans", "LongGrass", "ShortGrasses" })
                game.Run($"click {ShrineUI}/{piece}", "wait 2");

            Assert.Equal(3, ShrineData.CleanCount);   // no AP left for the last piece
            Assert.Equal(new[] { 3 }, ShrineData.ShrineTrashIDs);
            // A cleaned piece's button is hidden on the panel.
            Assert.False(Active(ShrineUI + "/Cans"));

            NextTime(game);   // the player comes back later in the day
            // AP is set to 3 again, and the one remaining piece costs 1, leaving the 2 asserted
            // below.
            CostManager.Instance.SetCost(CostID.AP, 3);
            game.Run($"click {PathOf<ShrineTrash>("ShortGrasses")}", "wait 1", $"click {ShrineUI}/ShortGrasses", "wait 2");
            // Reaching MaxCleanCount marks the cleaning complete, hides the panel and deactivates
            // the ShrineCleaning object.
            Assert.Equal(ShrineCleaning.MaxCleanCount, ShrineData.CleanCount);
            Assert.True(ShrineData.CleanCompleted);
            Assert.Equal(2, CostManager.Instance.GetHaveAmount(CostID.AP));
            Assert.False(Active(ShrineUI));
            Assert.False(Object.FindObjectsOfType<ShrineCleaning>(true)[0].gameObject.activeInHierarchy);

            // the next time of day the player remarks on the clean shrine (the chore's event)
            Assert.Contains("なかなかキレイになったわね", NextTime(game));
        }

        [Fact]
        public void ShrineTrash_AtNightOnlyTalks()
        {
            var game = TestHost.StartPlay();
            Enter(game, SpotID.Shrine);   // by day: at night a spot not visited yet is too far
            // Steps at most four times and stops at night, so a play that is already at night
            // takes no step and the loop can't run on.
            for (int i = 0; i < 4 && TimeManager.Instance.CurrentTime != TimeID.Night; i++) NextTime(game);   // the scenes the time starts are read
            game.Run($"click {PathOf<ShrineTrash>("Cans")}", "wait 1");
            Assert.False(Active(ShrineUI));
            // At night the click shows the night line instead of opening the panel.
            Assert.Contains(LocalizeManager.LocalizeText("ShrineCleaning_Cleaning_Night"), Host.Game.Look());
        }

        [Fact]
        public void Treasure_NeedsTheDetector_ThenGivesADrawnReward()
        {
            var game = TestHost.StartPlay();
            Enter(game, SpotID.Shrine);
            var treasure = PathOf<TreasureObject>();
            // Gold is noted first so the refused dig can be shown to have cost nothing.
            int gold = CostManager.Instance.GetHaveAmount(CostID.Gold);
            game.Run($"click {treasure}", "wait 1");
            Assert.Contains(LocalizeManager.LocalizeText("Treasure.NeedDetector"), Host.Game.Look());
            Assert.Equal(gold, CostManager.Instance.GetHaveAmount(CostID.Gold));

            // The assignment inside the call also sets the local to 200, the amount the purchase
            // is checked against.
            CostManager.Instance.SetCost(CostID.Gold, gold = 200);   // the detector's price, as earned by fishing and selling
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/ConvenienceStore", "wait 1", "click Main/Spots/ConvenienceStore/MainSector/Counter", "wait 1",
                "click Main/Canvas/Shops/ConvenienceStore/Pages/Buy/List/Detector");
            Assert.Contains("Buy/Counter/Name: Detector", Host.Game.Look()); // its row names and describes it (was a kitchen knife's)
            Assert.Contains("Buy/Counter/Description: Needed to dig up buried treasure.", Host.Game.Look());
            // Buying spends all 200, and the assert below stores the 0 in gold for the final
            // comparison.
            game.Run("click Main/Canvas/Shops/ConvenienceStore/Pages/Buy/Counter/Buy", "click Main/Canvas/Shops/ConvenienceStore/Back", "wait 1");
            Assert.Equal(0, gold = CostManager.Instance.GetHaveAmount(CostID.Gold));
            Enter(game, SpotID.Shrine);
            // Seeding Unity's random generator makes the draw the same on every run.
            Random.InitState(1);   // a gold draw (the table's other rewards are another game's and reach no one)
            game.Run($"click {treasure}", "wait 1");
            // Any rise above the stored 0 passes, so the drawn amount itself isn't pinned.
            Assert.True(CostManager.Instance.GetHaveAmount(CostID.Gold) > gold);
        }

        // The time of day goes on; the scenes it brings are read through. Returns the screens seen meanwhile
        static string NextTime(Host.Game game)
        {
            game.Run("click Main/Canvas/TimeUI/NextTime", "wait 2");
            string seen = "";
            // Up to 30 Return presses while a scenario plays, with each screen appended before its
            // press, so every line shown ends up in the result; the cap ends the loop if a
            // scenario never stops.
            for (int i = 0; i < 30 && ScenarioManager.Instance.IsPlaying; i++) { seen += Host.Game.Look(); game.Run("key Return", "wait 0.5"); }
            game.ReadScenario(0);   // a scene without lines (Asami's galaxy star) plays out
            // The last screen is added as well, so text shown after the loop is included.
            return seen + Host.Game.Look();
        }

        /// <summary>
        /// activeInHierarchy is false when the object or any parent is inactive, so the children of
        /// a hidden panel count as inactive.
        /// </summary>
        static bool Active(string path) => Host.Game.Require(path).activeInHierarchy;
    }
}
