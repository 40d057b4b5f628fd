using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using Obmelia.PlayScene.MiniGame.EnterPassword;
using Obmelia.PlayScene.MiniGame.FixTV;
using Obmelia.PlayScene.MiniGame.RunWasher;
using Xunit;

namespace Obmelia.Tests
{
    public class MiniGameTests
    {
        const string Games = "Main/Canvas/MiniGames";

        // The play scene with one mini-game started (as its room object does)
        static MiniGameManager Start(out Host.Game game, MiniGameID id)
        {
            game = TestHost.StartPlay();
            var manager = MiniGameManager.Instance;
            manager.StartMiniGame(id).Forget();
            game.Run("wait 2");
            return manager;
        }

        static void Cleared(MiniGameManager manager, MiniGameID id)
        {
            Assert.True(manager.IsPassing(id));
            Assert.Equal(MiniGameID.None, manager._playingMiniGame);
        }

        [Fact]
        public void CleanTable_ClearedWhenAllTrashIsInTheCan()
        {
            var manager = Start(out var game, MiniGameID.Table);
            var cleared = MiniGameID.None;
            MiniGameManager.Publisher.OnMiniGameClearedEvent.Subscribe(id => cleared = id);
            Assert.Equal(MiniGameID.Table, manager._playingMiniGame);

            for (int i = 1; i <= 3; i++) game.Run($"drag {Games}/CleanTable/Content/Table/Trash{i} {Games}/CleanTable/Content/TrashCan");
            game.Run("wait 8");

            Cleared(manager, MiniGameID.Table);
            Assert.Equal(MiniGameID.Table, cleared);
        }

        [Fact]
        public void CleanTable_TrashDroppedBesideTheCanStays()
        {
            var manager = Start(out var game, MiniGameID.MsTableCleaning);
            game.Run($"drag {Games}/CleanKitchenTable/Content/Table/Trash1 {Games}/CleanKitchenTable/Content/Table", "wait 2");

            Assert.Equal(MiniGameID.MsTableCleaning, manager._playingMiniGame);
            Assert.False(manager.IsPassing(MiniGameID.MsTableCleaning));
        }

        [Fact]
        public void EnterPassword_RightCodeClearsWrongCodeResets()
        {
            const string keypad = Games + "/EnterPassword/Content";
            var manager = Start(out var game, MiniGameID.Maintenance);
            var password = (EnterPassword)manager._miniGames[MiniGameID.Maintenance];
            var code = password._correctPassword;
            Assert.Contains(code, game.Run("look"));

            var wrong = code[0] == '0' ? "1" : "0";
            for (int i = 0; i < 6; i++) game.Run($"click {keypad}/Key{wrong}");
            game.Run("wait 1", $"click {keypad}/Wrong", "wait 1");
            Assert.Equal("", password._password);
            Assert.False(manager.IsPassing(MiniGameID.Maintenance));

            foreach (var digit in password._correctPassword) game.Run($"click {keypad}/Key{digit}");
            game.Run("wait 1", $"click {keypad}/Correct", "wait 8");
            Cleared(manager, MiniGameID.Maintenance);
        }

        [Fact]
        public void ExterminationBug_ClearedWhenEveryBugIsSquashed()
        {
            var manager = Start(out var game, MiniGameID.Spider);
            for (int i = 1; i <= 3; i++) game.Run($"click {Games}/ExterminationBug/Content/Bug{i}");
            game.Run("wait 8");
            Cleared(manager, MiniGameID.Spider);
        }

        [Theory]
        [InlineData(MiniGameID.HotelPool_Sun, "CleanSunbed", "Dust")]
        [InlineData(MiniGameID.LivingRoomDirtyFloor, "CleanLivingRoomFloor", "Dust")]
        [InlineData(MiniGameID.MsWashingFaceAndBrushingTeeth, "CleanBasin", "Stain")]
        public void TowelGames_ClearedWhenEverySpotIsWiped(MiniGameID id, string name, string spot)
        {
            var manager = Start(out var game, id);
            game.Run($"drag {Games}/{name}/Content/Towel {Games}/{name}/Content/{spot}1", "wait 1");
            Assert.False(manager.IsPassing(id));

            for (int stroke = 0; stroke < 2; stroke++)
                for (int i = 1; i <= 3; i++) game.Run($"drag {Games}/{name}/Content/Towel {Games}/{name}/Content/{spot}{i}");
            game.Run("wait 8");
            Cleared(manager, id);
        }

        [Fact]
        public void WashingDish_TapClosedInTimeClears_RunningDryFails()
        {
            const string tap = Games + "/WashingDish/Content/SinkHandle";
            var manager = Start(out var game, MiniGameID.MsDishWashing);
            game.Run($"click {tap}", "wait 3", "wait 8");
            Assert.False(manager.IsPassing(MiniGameID.MsDishWashing));
            Assert.Equal(MiniGameID.None, manager._playingMiniGame);

            manager.StartMiniGame(MiniGameID.MsDishWashing).Forget();
            game.Run("wait 2", $"click {tap}", "wait 0.5", $"click {tap}", "wait 8");
            Cleared(manager, MiniGameID.MsDishWashing);
        }

        [Fact]
        public void KitchenAndHotelSwitches()
        {
            var manager = Start(out var game, MiniGameID.MINI_PAN_GAS_OFF);
            game.Run($"click {Games}/TurnOffStove/Content/TurnOffButton", "wait 8");
            Cleared(manager, MiniGameID.MINI_PAN_GAS_OFF);

            manager.StartMiniGame(MiniGameID.NullID).Forget();
            game.Run("wait 2", $"click {Games}/TurnOffHotelBurner/Content/Valve", $"click {Games}/TurnOffHotelBurner/Content/Ventilation", "wait 8");
            Cleared(manager, MiniGameID.NullID);

            manager.StartMiniGame(MiniGameID.FillingWater).Forget();
            game.Run("wait 2", $"click {Games}/RefillWaterPurifier/Content/EmptyBarrel", $"click {Games}/RefillWaterPurifier/Content/WaterBarrel", "wait 8");
            Cleared(manager, MiniGameID.FillingWater);
        }

        [Fact]
        public void CleanBed_NeedsTrashOutAndANewBlanket()
        {
            const string bed = Games + "/CleanBed/Content";
            var manager = Start(out var game, MiniGameID.BedCleaning);
            game.Run($"drag {bed}/NewBlanket {bed}/Bed/BlanketPlace", "wait 2");
            Assert.False(manager.IsPassing(MiniGameID.BedCleaning));

            game.Run($"drag {bed}/Bed/Trash1 {bed}/Bucket", $"drag {bed}/Bed/Trash2 {bed}/Bucket", $"drag {bed}/DirtyBlanket {bed}/Bucket", "wait 2",
                $"drag {bed}/NewBlanket {bed}/Bed/BlanketPlace", "wait 8");
            Cleared(manager, MiniGameID.BedCleaning);
        }

        [Fact]
        public void RunWasher_RunsOnlyWithTheRightSettings()
        {
            const string washer = Games + "/RunWasher/Content";
            var manager = Start(out var game, MiniGameID.DirtyWasher);
            game.Run($"click {washer}/Run", "wait 2");
            Assert.False(manager.IsPassing(MiniGameID.DirtyWasher));

            var wanted = ((RunWasher)manager._miniGames[MiniGameID.DirtyWasher]).ProfitOptionValues.ToList();
            foreach (var option in wanted)
                for (int i = 0; i < option.Value; i++) game.Run($"click {washer}/{option.Key}/Plus");
            game.Run($"click {washer}/Run", "wait 8");
            Cleared(manager, MiniGameID.DirtyWasher);
        }

        [Fact]
        public void FixTV_EachCableIntoTheSocketOfItsColour()
        {
            var manager = Start(out var game, MiniGameID.TV);
            var tv = (FixTV)manager._miniGames[MiniGameID.TV];
            foreach (var plug in tv._tvStartLines.Values.ToList())
            {
                var socket = tv._tvEndLines.Values.First(end => end.Color == plug.Color);
                game.Run($"drag {Games}/FixTV/Content/Plugs/{plug.name} {Games}/FixTV/Content/Sockets/{socket.name}");
            }
            game.Run("wait 8");
            Cleared(manager, MiniGameID.TV);
        }

        [Theory]
        [InlineData(MiniGameID.DishesSorting, "CleanStaffRoomTable/Content/Table/Trash{0}", "CleanStaffRoomTable/Content/TrashCan", 3)]
        [InlineData(MiniGameID.AsamiRoomRedDot__CleanFoxPlush, "RepairDoll/Content/Cotton{0}", null, 3)]
        [InlineData(MiniGameID.Dust, "ExterminationPotInsect/Content/Insect{0}", null, 3)]
        [InlineData(MiniGameID.HotelPool_Beach, "FillTubeAir/Content/Pump", null, 4)]
        [InlineData(MiniGameID.Bean, "RefillBean/Content/RefillButton", null, 3)]
        public void RepeatedMovesClear(MiniGameID id, string from, string to, int count)
        {
            var manager = Start(out var game, id);
            for (int i = 1; i <= count; i++)
                game.Run(to == null ? $"click {Games}/{string.Format(from, i)}" : $"drag {Games}/{string.Format(from, i)} {Games}/{to}");
            game.Run("wait 8");
            Cleared(manager, id);
        }

        [Fact]
        public void AsamiRoomGames_SurviveTheShipRound_HitTheAlienTwice()
        {
            var manager = Start(out var game, MiniGameID.AsamiRoomSpaceShip);
            game.Run("key LeftArrow", "wait 12");
            Cleared(manager, MiniGameID.AsamiRoomSpaceShip);

            manager.StartMiniGame(MiniGameID.AsamiRoomGalaxyStar).Forget();
            game.Run("wait 5", $"click {Games}/UFO/Content/Alien", $"click {Games}/UFO/Content/Alien", "wait 8");
            Cleared(manager, MiniGameID.AsamiRoomGalaxyStar);
        }

        [Fact]
        public void OnlyOneMiniGamePlaysAtATime()
        {
            var manager = Start(out var game, MiniGameID.Table);
            bool? second = null;
            manager.StartMiniGame(MiniGameID.Maintenance).ContinueWith(started => second = started).Forget();
            game.Run("wait 1");

            Assert.False(second);
            Assert.Equal(MiniGameID.Table, manager._playingMiniGame);
        }

        [Fact]
        public void HouseWork_PaysForClearedChores_RefusedWithNothingToDo()
        {
            var game = TestHost.StartPlay();
            var manager = MiniGameManager.Instance;
            game.Run($"click {Games}/HouseWorkButton");
            Assert.False(manager.IsStartHouseWork);
            Assert.True(manager._houseWorkGuidePanel.activeSelf);

            manager.SetAvailable(MiniGameID.Table, true);
            var gold = CostManager.Instance.GetHaveAmount(CostID.Gold);
            game.Run($"click {Games}/HouseWorkButton", "wait 5");
            Assert.Equal(MiniGameID.Table, manager._playingMiniGame);
            for (int i = 1; i <= 3; i++) game.Run($"drag {Games}/CleanTable/Content/Table/Trash{i} {Games}/CleanTable/Content/TrashCan");
            game.Run("wait 12");

            Assert.False(manager.IsStartHouseWork);
            Assert.True(manager.IsPassing(MiniGameID.Table));
            Assert.Equal(gold + manager.HouseWorkMiniGameGold, CostManager.Instance.GetHaveAmount(CostID.Gold));
        }

        [Fact]
        public void AvailabilityQueries()
        {
            var manager = Start(out _, MiniGameID.None);
            var dirtied = MiniGameID.None;
            MiniGameManager._observer.Subscribe(MiniGameID.Table, id => dirtied = id);

            manager.SetAvailable(MiniGameID.Table, true);

            Assert.Equal(MiniGameID.Table, dirtied);
            Assert.Contains(MiniGameID.Table, manager.CanSetHouseMiniGames());
            Assert.DoesNotContain(MiniGameID.TV, manager.CanSetHouseMiniGames());
            Assert.Equal("Clean Bed", manager.GetName(MiniGameID.BedCleaning));
            Assert.Equal((SpotID.House, 1), manager.GetMiniGameSpotAndSector(MiniGameID.MsTableCleaning));
        }
    }
}
