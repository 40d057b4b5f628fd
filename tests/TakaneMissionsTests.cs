using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Mission;
using Obmelia.PlayScene.MiniGame.FixTV;
using Xunit;

namespace Obmelia.Tests
{
    // Takane's mackerel rice request and the skills Bait4, Bedding1 and HealthyBody
    public class TakaneMissionsTests
    {
        static MissionManager Missions => MissionManager.Instance;

        // Clicks Takane (she takes the items the bag holds) and reads her scene through
        static void HandOver(Host.Game game)
        {
            game.Run($"click {HeroineTests.Visit(game, CharacterID.Takane)}");
            for (int i = 0; i < 10; i++) game.Run("wait 0.5", "key Return");
            game.Run("wait 2");
        }

        [Fact]
        public void LivingRoomTV_FixingTheTVInTheMiniGameCompletesIt()
        {
            var game = TestHost.StartPlay();
            Assert.False(Missions.ActivateMission(MissionID.Takane_LivingRoom_TV));
            var takane = DataRepositoryManager.Instance.GetCharacterData(CharacterID.Takane);
            takane.Favor = TakaneLivingRoomTVMission.NeedFavor;
            DataRepositoryManager.Instance.UpdateCharacterData(takane);
            Assert.True(Missions.ActivateMission(MissionID.Takane_LivingRoom_TV));
            Missions.PlayMission(MissionID.Takane_LivingRoom_TV).Forget();
            for (int i = 0; i < 10; i++) game.Run("wait 0.5", "key Return");
            Assert.Equal(MissionState.Running, MissionManager.GetState(MissionID.Takane_LivingRoom_TV));

            var manager = MiniGameManager.Instance;
            manager.StartMiniGame(MiniGameID.TV).Forget();
            game.Run("wait 2");
            var tv = (FixTV)manager._miniGames[MiniGameID.TV];
            foreach (var plug in System.Linq.Enumerable.ToList(tv._tvStartLines.Values))
            {
                var socket = System.Linq.Enumerable.First(tv._tvEndLines.Values, end => end.Color == plug.Color);
                game.Run($"drag Main/Canvas/MiniGames/FixTV/Content/Plugs/{plug.name} Main/Canvas/MiniGames/FixTV/Content/Sockets/{socket.name}");
            }
            game.Run("wait 8");
            game.Run("click Main/Canvas/RewardPopup/Panel/Content/Close", "wait 1");

            Assert.Equal(MissionState.Rewarded, MissionManager.GetState(MissionID.Takane_LivingRoom_TV));
            Assert.True(Missions.ActivateMission(MissionID.Takane_Mackerel_Rice));
        }

        [Fact]
        public void MackerelRice_WaitsForTheDishAndTheColdWaterFish_ThenCompletes()
        {
            var game = TestHost.StartPlay();
            Assert.False(Missions.ActivateMission(MissionID.Takane_Mackerel_Rice));
            Missions.SetMissionState(MissionID.Takane_LivingRoom_TV, MissionState.Rewarded);
            Assert.True(Missions.ActivateMission(MissionID.Takane_Mackerel_Rice));
            var mission = (TakaneNeedMackerelRiceMission)Missions.GetMission(MissionID.Takane_Mackerel_Rice);
            Assert.Contains(FishID.Mackerel2, mission.NeedFishDatas.ConvertAll(n => n.FishID));
            game.Run("click Main/Canvas/TimeUI/NextTime", "wait 2");

            TestHost.SetItem(ItemID.MackerelRice, 0);
            HandOver(game);
            Assert.Single(mission.RemainingItems);

            TestHost.SetItem(ItemID.MackerelRice, 1);
            HandOver(game);
            Assert.Empty(mission.RemainingItems);
            Assert.True(MissionManager.IsRunning(MissionID.Takane_Mackerel_Rice));

            TestHost.SetCatch(FishID.Mackerel2, 1);
            TestHost.SetCatch(FishID.Blackfish, 1);
            int favor = DataRepositoryManager.Instance.GetCharacterData(CharacterID.Takane).Favor;
            HandOver(game);
            Assert.Equal(MissionState.Rewarded, MissionManager.GetState(MissionID.Takane_Mackerel_Rice));
            Assert.Equal(0, DataRepositoryManager.Instance.GetFishingData(FishID.Mackerel2).CatchAmount);
            Assert.True(DataRepositoryManager.Instance.GetCharacterData(CharacterID.Takane).Favor > favor);
        }

        static void Learn(Host.Game game, string tab, params SkillID[] skills)
        {
            game.Run("click Main/Canvas/SkillButton", $"click Main/Canvas/SkillUI/Tabs/{tab}");
            foreach (var id in skills) game.Run($"click Main/Canvas/SkillUI/Trees/{tab}/{id}", "click Main/Canvas/SkillUI/Info/Learn");
        }

        [Fact]
        public void Bait4_AddsItsFishFightTimeOnTopOfBait1To3()
        {
            var game = TestHost.StartPlay();
            CostManager.Instance.SetCost(CostID.Gold, 1000);

            Learn(game, "Fishing", SkillID.Bait1, SkillID.Bait2, SkillID.Bait3, SkillID.Bait4);

            Assert.True(SkillManager.Instance.IsLearned(SkillID.Bait4));
            Assert.Equal(0, CostManager.Instance.GetHaveAmount(CostID.Gold));
            Assert.Equal(PlayScene.Skill.Bait1.IncreaseFishFightTime + PlayScene.Skill.Bait2.IncreaseFishFightTime
                + PlayScene.Skill.Bait3.IncreaseFishFightTime + PlayScene.Skill.Bait4.IncreaseFishFightTime,
                PlayScene.Buff.BuffManager.Instance.Value(BuffID.FishFightTimeIncrease));
        }

        [Fact]
        public void Bedding1AndHealthyBody_RaiseTheVitalityAndAPLimits()
        {
            var game = TestHost.StartPlay();
            CostManager.Instance.SetCost(CostID.Gold, 380);
            int vitality = CostManager.Instance.GetMaxAmount(CostID.Vitality), ap = CostManager.Instance.GetMaxAmount(CostID.AP);

            Learn(game, "Player", SkillID.Bedding1, SkillID.HealthyBody);

            Assert.Equal(vitality + PlayScene.Skill.Bedding1.IncreaseVitalityAmount, CostManager.Instance.GetMaxAmount(CostID.Vitality));
            Assert.Equal(ap + PlayScene.Skill.HealthyBody.IncreaseMaxAPAmount, CostManager.Instance.GetMaxAmount(CostID.AP));
        }
    }
}
