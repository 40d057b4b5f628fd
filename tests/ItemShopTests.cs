/*
 * Checks the convenience store, the inventory, cooking, the seal bread draw and the backyard farm
 * by playing them through the test host. Play starts a game and overwrites gold, AP and vitality
 * through CostManager, so each test begins from known amounts. AtStore and ToBackyard are step
 * lists handed to game.Run, and Buy clicks through the counter UI for each item. Results are read
 * from ItemManager's held counts, CostManager's amounts, the farm data in DataRepositoryManager
 * and look screens; several asserts derive prices from the gold left after buying.
 */
using Obmelia.PlayScene;
using Obmelia.PlayScene.LightHouse.Backyard;
using Xunit;

namespace Obmelia.Tests
{
    public class ItemShopTests
    {
        const string Inventory = "Main/Canvas/Inventory";
        /// <summary>
        /// The HUD's bottom bar; the inventory button sits under it, and the bar is gone from the
        /// screen while the inventory is open.
        /// </summary>
        const string Bar = "Main/Canvas/CommonUI/HUD/BottomBar/Panel";
        const string Store = "Main/Canvas/Shops/ConvenienceStore";
        const string Plots = "Main/Spots/LightHouse/Backyard";
        /// <summary>
        /// The store's spot sector, where the counter and the seal bread are clicked; Store above
        /// is the shop UI the counter opens.
        /// </summary>
        const string StoreSector = "Main/Spots/ConvenienceStore/MainSector";

        // As a player: the map, the store marker, then the object in the store
        static string[] AtStore(string obj) => new[] { TestHost.TownMap, "click Main/Canvas/MapUI/ConvenienceStore", "wait 1", $"click {StoreSector}/{obj}" };

        // the walk to the lighthouse backyard, where the plots stand
        static readonly string[] ToBackyard = { TestHost.TownMap, "click Main/Canvas/MapUI/LightHouse", "wait 2", "click Main/Spots/LightHouse/Outside/BackyardMovePoint", "wait 3" };

        /// <summary>
        /// Defaults are no gold, 3 AP and 30 vitality; SetCost writes each amount after StartPlay,
        /// replacing what the new game began with.
        /// </summary>
        static Host.Game Play(int gold = 0, int ap = 3, int vitality = 30)
        {
            var game = TestHost.StartPlay();
            CostManager.Instance.SetCost(CostID.Gold, gold);
            CostManager.Instance.SetCost(CostID.AP, ap);
            CostManager.Instance.SetCost(CostID.Vitality, vitality);
            return game;
        }

        /// <summary>
        /// Held count of an item, read straight from ItemManager's item table.
        /// </summary>
        static int Have(ItemID id) => ItemManager.Instance._concreteItems[id].HaveCount;
        // Buys the items at the store's counter (the player is at the store), one of each
        static void Buy(Host.Game game, params ItemID[] items)
        {
            // Opens the store UI from the counter, selects each item in the Buy page list and buys
            // it at the counter's starting amount, then Back closes the UI.
            game.Run("click Main/Spots/ConvenienceStore/MainSector/Counter", "wait 1");
            foreach (var id in items) game.Run($"click {Store}/Pages/Buy/List/{id}", $"click {Store}/Pages/Buy/Counter/Buy");
            game.Run($"click {Store}/Back", "wait 1");
        }

        static int Cost(CostID id) => CostManager.Instance.GetHaveAmount(id);

        [Fact]
        public void Inventory_ShowsTheBoughtItem_StaminaRestoresVitalityAndIsUsedUp()
        {
            var game = Play(gold: 600, vitality: 10);   // gold as from selling fish, vitality as after a day's chores
            // [..^1] drops the last step of AtStore, so the player walks into the store without
            // clicking the counter; Buy clicks it itself.
            game.Run(AtStore("Counter")[..^1]);
            // StaminaX is passed twice, so two are bought and the slot below shows an amount of 2.
            Buy(game, ItemID.StaminaX, ItemID.StaminaX);
            var badge = CommonUIManager.Instance._bottomButtonUI._inventoryButton._badge;
            Assert.True(badge.enabled);   // new items light the bag's badge until it is opened
            // Prev is pressed before Slot1 of Line1 is clicked; that slot holds the stamina items,
            // as the asserts show, and clicking it opens the item popup.
            game.Run($"click {Bar}/Inventory", "wait 1", $"click {Inventory}/Prev", $"click {Inventory}/Lines/Line1/Slot1");
            var screen = game.Run("look");
            Assert.Contains($"{Inventory}/Lines/Line1/Slot1/Amount: 2", screen);
            Assert.Contains($"{Inventory}/Popup/Name: {ItemManager.Instance.Name(ItemID.StaminaX)}", screen);
            Assert.DoesNotContain(Bar, screen);
            Assert.False(badge.enabled);

            game.Run($"click {Inventory}/Popup/Use");
            // One use raises vitality from 10 to 20, so one StaminaX restores 10, and the held
            // count falls from 2 to 1.
            Assert.Equal(20, Cost(CostID.Vitality));
            Assert.Equal(1, Have(ItemID.StaminaX));
            Assert.Contains($"{Inventory}/Lines/Line1/Slot1/Amount: 1", game.Run("look"));

            // the last one: its slot empties and the popup goes
            game.Run($"click {Inventory}/Popup/Use");
            Assert.Equal(0, Have(ItemID.StaminaX));
            screen = game.Run("look");
            Assert.DoesNotContain($"{Inventory}/Lines/Line1/Slot1/Amount", screen);
            Assert.DoesNotContain($"{Inventory}/Popup", screen);
            // closed: the bottom bar is back
            Assert.Contains($"{Bar}/Inventory", game.Run($"click {Inventory}/Close", "wait 1", "look"));
        }

        [Fact]
        public void Cook_UsesApAndIngredientsAndMakesTheDish()
        {
            var game = Play(gold: 1280, ap: 2);   // the recipe, the detector and the oil the porridge wants, as from selling fish
            game.Run(AtStore("Counter")[..^1]);
            Buy(game, ItemID.SquidPorridgeRecipe, ItemID.Detector, ItemID.CookingOil);
            // Opens cooking, picks SquidPorridge and cooks; the 5 s wait covers the cooking before
            // counts are read.
            game.Run("click Main/Canvas/CookButton", "wait 1", "click Main/Canvas/CookUI/List/Items/SquidPorridge", "click Main/Canvas/CookUI/Cook", "wait 5");

            // The dish uses up the detector and the oil, and cooking takes AP from 2 to 1.
            Assert.Equal(1, Have(ItemID.SquidPorridge));
            Assert.Equal(0, Have(ItemID.Detector));
            Assert.Equal(0, Have(ItemID.CookingOil));
            Assert.Equal(1, Cost(CostID.AP));
            // The HUD's AP text shows the new amount too.
            Assert.Contains("Main/Canvas/CommonUI/HUD/Cost/AP: 1", game.Run("look"));
        }

        [Fact]
        public void Cook_WithoutIngredientsIsRefused()
        {
            var game = Play(gold: 1080, ap: 2);
            game.Run(AtStore("Counter")[..^1]);
            // Only the recipe and the oil are bought; the Detector the porridge used in the test
            // above is missing.
            Buy(game, ItemID.SquidPorridgeRecipe, ItemID.CookingOil);
            // No dish is picked from the list before Cook is pressed.
            game.Run("click Main/Canvas/CookButton", "wait 1", "click Main/Canvas/CookUI/Cook", "wait 5");

            // Nothing is made or spent: the oil stays and AP is still 2.
            Assert.Equal(0, Have(ItemID.SquidPorridge));
            Assert.Equal(1, Have(ItemID.CookingOil));
            Assert.Equal(2, Cost(CostID.AP));
        }

        [Fact]
        public void Shop_BuysTheChosenAmountAtTheCounter()
        {
            var game = Play(gold: 1000);
            // Here the counter is clicked too, so the store UI opens from this step list; the 1 s
            // wait below lets it open.
            game.Run(AtStore("Counter"));
            // One Plus click raises the amount to 2 before buying: 1000 gold falls to 900, so a
            // rice costs 50.
            game.Run("wait 1", $"click {Store}/Pages/Buy/List/Rice",
                $"click {Store}/Pages/Buy/Counter/Plus", $"click {Store}/Pages/Buy/Counter/Buy");

            Assert.Equal(2, Have(ItemID.Rice));
            Assert.Equal(900, Cost(CostID.Gold));
        }

        // The gift tab's five bears bought out one day are sold again the next (the store restocks each day)
        [Fact]
        public void Shop_SoldOutGoodsCanBeBoughtAgainTheNextDay()
        {
            var game = Play(gold: 3500);
            // Selects the bear, presses Plus four times for an amount of 5, buys, and closes the
            // store.
            string[] buy = { $"click {Store}/Tabs/Gift", "wait 1", $"click {Store}/Pages/Gift/List/TeddyBear", $"click {Store}/Pages/Gift/Counter/Plus",
                $"click {Store}/Pages/Gift/Counter/Plus", $"click {Store}/Pages/Gift/Counter/Plus", $"click {Store}/Pages/Gift/Counter/Plus",
                $"click {Store}/Pages/Gift/Counter/Buy", $"click {Store}/Back", "wait 1" };
            game.Run(AtStore("Counter"));
            game.Run(buy);
            Assert.Equal(5, Have(ItemID.TeddyBear));

            // HeroineTests.NextDay moves the game to the next day; the second identical purchase
            // then adds 5 more.
            HeroineTests.NextDay(game);
            game.Run(AtStore("Counter"));
            game.Run(buy);
            Assert.Equal(10, Have(ItemID.TeddyBear));
            // Ten bears take all 3500 gold, so each costs 350.
            Assert.Equal(0, Cost(CostID.Gold));
        }

        [Fact]
        public void Shop_NotEnoughGoldRefusesAndCloses()
        {
            var game = Play(gold: 10);
            game.Run(AtStore("Counter"));
            // Rice at the starting amount costs more than the 10 gold held, so nothing is bought
            // and gold stays 10.
            game.Run("wait 1", $"click {Store}/Pages/Buy/List/Rice", $"click {Store}/Pages/Buy/Counter/Buy");
            Assert.Equal(0, Have(ItemID.Rice));
            Assert.Equal(10, Cost(CostID.Gold));

            game.Run($"click {Store}/Back", "wait 1");
            // Back still closes the store UI after the refusal: no path under Store is left on
            // screen.
            Assert.DoesNotContain(Store, game.Run("look"));
        }

        [Fact]
        public void Shop_StoryTabSellsTheStoryItem()
        {
            var game = Play(gold: 5000);
            // Takes the first item of the entry at index 2 of the convenience shop's table, used
            // here as the story tab's item; its id names the list button and its _price is checked
            // against the gold left.
            var debt = PlayScene.Shop.ConvenienceStore.GameDefine.ShopAdmTable[PlayScene.Shop.ShopID.Convenience][2].ShopItems[0];
            game.Run(AtStore("Counter"));
            game.Run("wait 1", $"click {Store}/Tabs/Story", "wait 1",
                $"click {Store}/Pages/Story/List/{debt.item}", $"click {Store}/Pages/Story/Counter/Buy");

            Assert.Equal(1, Have(debt.item));
            Assert.Equal(5000 - debt._price, Cost(CostID.Gold));
        }

        [Fact]
        public void SealGacha_PaysAndGrantsTheReward()
        {
            var game = Play(gold: 1000);
            var atStore = AtStore("SealBread");
            // All steps but the bread click run first, so the seed below is set just before the
            // draw.
            game.Run(atStore[..^1]);
            UnityEngine.Random.InitState(14);   // the draw's random state, whatever the frames before it drew
            game.Run(atStore[^1]);
            var screens = "";
            // Collects fifteen screens, one per second, so a favour notice shown at any moment of
            // the draw is caught.
            for (var i = 0; i < 15; i++) { game.Run("wait 1"); screens += Host.Game.Look(); }

            // 100 gold paid; the bread held a sticker, gold (100..1000) or favour (its notice shows)
            var seals = 0;
            // Counts every enum value from SealA to SealH.
            for (var id = ItemID.SealA; id <= ItemID.SealH; id++) seals += Have(id);
            var favor = screens.Contains("Favor increased") || screens.Contains("好感度上级");
            // 900 is the 100 paid with no gold prize; 1000, 1100, 1400 and 1900 are 900 plus a
            // prize of 100, 200, 500 or 1000.
            Assert.Contains(Cost(CostID.Gold), new[] { 900, 1000, 1100, 1400, 1900 });
            // Exactly one reward must be seen: a single seal, gold above 900, or the favour
            // notice.
            Assert.Equal(1, (seals == 1 ? 1 : 0) + (Cost(CostID.Gold) > 900 ? 1 : 0) + (favor ? 1 : 0));
            Assert.True(ShopManager.Inst._sealGacha._sealGachaUI.IsGachaEnd);
            // the played bread used the level the new game held (ContentManager.EndPlayingContent)
            Assert.Equal(0, Cost(CostID.Level));
        }

        [Fact]
        public void SealGacha_WithoutGoldGivesNothing()
        {
            var game = Play(gold: 50);
            game.Run(AtStore("SealBread"));
            // With 50 gold the bread is not paid for: gold is unchanged, yet the gacha UI still
            // reaches its end.
            game.Run("wait 3");

            Assert.Equal(50, Cost(CostID.Gold));
            Assert.True(ShopManager.Inst._sealGacha._sealGachaUI.IsGachaEnd);
        }

        [Fact]
        public void Farm_SeedsGrowsAndHarvests()
        {
            var game = Play(vitality: 20);
            game.Run(ToBackyard);
            // Clicking an empty plot seeds it.
            game.Run($"click {Plots}/Farm01");
            var plot = DataRepositoryManager.Instance.GetFarmData(FarmID.Farm01);
            Assert.Equal(FarmState.Seeded, plot.State);
            // Seeding costs 5 vitality: 20 falls to 15.
            Assert.Equal(15, Cost(CostID.Vitality));

            // Sleep passes the night; the walk is repeated before the second click, which
            // harvests.
            game.Sleep();
            game.Run(ToBackyard);
            game.Run($"click {Plots}/Farm01");

            // At least one of the plot's crop is held and the plot is empty again.
            Assert.True(Have(plot.CropID) >= 1);
            Assert.Equal(FarmState.Empty, DataRepositoryManager.Instance.GetFarmData(FarmID.Farm01).State);
        }

        [Fact]
        public void Farm_GoldBuysTheNextPlotOnlyWhenEnough()
        {
            var game = Play(gold: 500);
            game.Run(ToBackyard);
            game.Run($"click {Plots}/Farm02");
            // 500 gold is not enough, so the click leaves Farm02 unavailable.
            Assert.False(FarmHandler.Instance.IsAvailable(FarmID.Farm02));

            CostManager.Instance.SetCost(CostID.Gold, 1500);
            // With 1500 gold the click buys the plot; 500 left means it cost 1000.
            game.Run($"click {Plots}/Farm02");
            Assert.True(FarmHandler.Instance.IsAvailable(FarmID.Farm02));
            Assert.Equal(500, Cost(CostID.Gold));
        }
    }
}
