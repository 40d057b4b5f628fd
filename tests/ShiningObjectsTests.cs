using Obmelia.PlayScene;
using Xunit;

namespace Obmelia.Tests
{
    // Takane's find-ring mission: she lends the player sparkles in the living room, kitchen and bathroom; clicked with the
    // detector in hand in the same room each is found, and with the last one her ring is found and the mission ends.
    public class ShiningObjectsTests
    {
        const string Rooms = "Main/Spots/Home";
        static MissionManager Missions => MissionManager.Instance;
        static ShiningObjectController Sparkles => ShiningObjectController.Instance;

        static int Have(ItemID id) => DataRepositoryManager.Instance.GetItemData(id).IHave;

        // Takane's favour is at the ring's 50: her TV, mackerel rice and ring requests start as time goes on; the mackerel
        // rice is handed over (or not), the detector is in the bag, and the player goes home
        static Host.Game StartRing(bool mackerelDone = true)
        {
            var game = TestHost.StartPlay();
            var takane = DataRepositoryManager.Instance.GetCharacterData(CharacterID.Takane);
            takane.Favor = 50;
            DataRepositoryManager.Instance.UpdateCharacterData(takane);
            for (int slot = 0; slot < 4; slot++)
            {
                game.Run("click Main/Canvas/TimeUI/NextTime", "wait 2");
                Talk(game);
                game.Run("click Main/Canvas/RewardPopup/Panel/Content/Close", "wait 1");
            }
            Assert.True(MissionManager.IsRunning(MissionID.Takane_Find_Ring));
            if (mackerelDone)
            {
                TestHost.SetItem(ItemID.MackerelRice, 1);
                TestHost.SetCatch(FishID.Mackerel2, 1);
                TestHost.SetCatch(FishID.Blackfish, 1);
                HeroineTests.ClickPastStories(game, CharacterID.Takane);   // her favour stories wait in her bubble first
                Talk(game);
                game.Run("click Main/Canvas/RewardPopup/Panel/Content/Close", "wait 1");
                Assert.True(Missions.HasFinished(MissionID.Takane_Mackerel_Rice));
            }
            ItemManager.Instance.IncreaseIHave(ItemID.Detector, 1);
            game.Run(TestHost.TownMap, "click Main/Canvas/MapUI/Home", "wait 3");
            return game;
        }

        static void Talk(Host.Game game)
        {
            for (int i = 0; i < 12; i++) game.Run("wait 0.5", "key Return");
        }

        static void Enter(Host.Game game, RoomID room)
        {
            game.Run($"click {Rooms}/MiniMap/{room}", "wait 3");
            Assert.Equal((int)room, ObmeliaManager.CurrentSector);
        }

        // The detector taken in hand from the inventory, then the room's sparkle clicked
        static string Search(Host.Game game, RoomID room, bool detector = true)
        {
            game.Run("click Main/Canvas/CommonUI/HUD/BottomBar/Panel/Inventory", "wait 1");
            if (detector) game.Run("click Main/Canvas/Inventory/Lines/Line1/Slot1");
            var screen = game.Run($"click {Rooms}/{room}/Shining", "look");
            Talk(game);
            game.Run("click Main/Canvas/Inventory/Close", "wait 1");
            return screen;
        }

        [Fact]
        public void FindRing_EverySparkleFoundWithTheDetector_FindsTakanesRing()
        {
            var game = StartRing();
            Assert.Equal(3, Sparkles.GetAvailableCount(CharacterID.Takane));
            foreach (var room in new[] { RoomID.LivingRoom, RoomID.Kitchen, RoomID.BathRoom })
            {
                Enter(game, room);
                Search(game, room);
                Assert.False(Host.Game.Require($"{Rooms}/{room}/Shining").activeSelf);
            }
            game.Run("wait 2", "click Main/Canvas/RewardPopup/Panel/Content/Close", "wait 1");

            Assert.Equal(1, Have(ItemID.CoupleRing));
            Assert.Equal(MissionState.Rewarded, MissionManager.GetState(MissionID.Takane_Find_Ring));
        }

        [Fact]
        public void Sparkle_NothingInHand_OrBeforeTheMackerelRice_IsNotFound()
        {
            var game = StartRing();
            Enter(game, RoomID.LivingRoom);
            Assert.Contains(LocalizeManager.LocalizeText("Prompt.Rewrite"), Search(game, RoomID.LivingRoom, detector: false));
            Assert.Equal(3, Sparkles.GetAvailableCount(CharacterID.Takane));

            game = StartRing(mackerelDone: false);
            Enter(game, RoomID.LivingRoom);
            Search(game, RoomID.LivingRoom);
            Assert.Equal(3, Sparkles.GetAvailableCount(CharacterID.Takane));
        }
    }
}
