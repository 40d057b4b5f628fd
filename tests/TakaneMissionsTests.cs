using Obmelia.PlayScene;
using Obmelia.PlayScene.Mission;
using Xunit;

namespace Obmelia.Tests
{
    // Takane's TV and mackerel rice requests and the skills Bait4, Bedding1 and HealthyBody
    public class TakaneMissionsTests
    {
        static MissionManager Missions => MissionManager.Instance;

        // Clicks Takane (she takes the items the bag holds) and reads her scene through; on a day she wants a date her click
        // asks it first (Heroine.OnPointerDown): the player goes on it and clicks her again
        static void HandOver(Host.Game game)
        {
            // One round per date she wishes for, each clicked through until MainManager.I.InDate
            // ends. The caps of 4 dates and 60 panels keep a wish that never clears from hanging
            // the run.
            for (int i = 0; i < 4 && DateTests.Wishes(CharacterID.Takane); i++)
            {
                game.Run($"click {HeroineTests.Visit(game, CharacterID.Takane)}", "wait 1", "click Main/Canvas/DateScene/Ask/Yes", "wait 3");
                for (int j = 0; j < 60 && MainManager.I.InDate; j++) game.Run("click Main/Canvas/DateScene/Panel/Next", "wait 3");
            }
            game.Run($"click {HeroineTests.Visit(game, CharacterID.Takane)}");
            // Her scene is read by a fixed ten Return presses, half a second apart.
            for (int i = 0; i < 10; i++) game.Run("wait 0.5", "key Return");
            game.Run("wait 2");
        }

        const string Next = "click Main/Canvas/TimeUI/NextTime";

        // Time goes on one slot; the scenes it brings are read and the reward popup closed
        static void NextTime(Host.Game game)
        {
            game.Run(Next, "wait 2");
            game.ReadScenario();
            game.Run("click Main/Canvas/RewardPopup/Panel/Content/Close", "wait 1");
        }

        [Fact]
        public void LivingRoomTV_AskedAtHerFavour_EndsWithItsSceneAndPays()
        {
            var game = TestHost.StartPlay();
            NextTime(game);
            // Before her favour reaches NeedFavor, the request is not offered even after a slot
            // passes.
            Assert.Equal(MissionState.None, MissionManager.GetState(MissionID.Takane_LivingRoom_TV));

            MissionEventTests.GiveBears(game, CharacterID.Takane, TakaneLivingRoomTVMission.NeedFavor);
            NextTime(game);
            Assert.Equal(MissionState.Activated, MissionManager.GetState(MissionID.Takane_LivingRoom_TV));
            // Gold is read before the slot that plays her scene, so the pay is checked as the 5000
            // it adds.
            int gold = CostManager.Instance.GetHaveAmount(CostID.Gold);
            game.Run(Next, "wait 2");
            // her scene shows the broken fuse box of the living room; the request ends with it (its Play awaits Complete)
            Assert.True(Host.Game.Require("Main/Spots/Home/LivingRoom/FuseBox").activeSelf);
            Assert.Contains("The TV went dark again", Host.Game.Look());
            game.ReadScenario();
            game.Run("click Main/Canvas/RewardPopup/Panel/Content/Close", "wait 1");

            Assert.False(Host.Game.Require("Main/Spots/Home/LivingRoom/FuseBox").activeSelf);
            Assert.Equal(MissionState.Rewarded, MissionManager.GetState(MissionID.Takane_LivingRoom_TV));
            Assert.Equal(gold + 5000, CostManager.Instance.GetHaveAmount(CostID.Gold));
        }

        static void Learn(Host.Game game, string tab, params SkillID[] skills)
        {
            game.Run("click Main/Canvas/CommonUI/HUD/BottomBar/Panel/Skill", $"click Main/Canvas/SkillUI/Tabs/{tab}");
            // Skills are clicked parent first, because a child is refused while its parent is
            // unlearned (Learn_RefusedWithoutGoldOrParentSkill).
            foreach (var id in skills) game.Run($"click Main/Canvas/SkillUI/Trees/{tab}/{id}", "click Main/Canvas/SkillUI/Info/Learn");
        }

        [Fact]
        public void Bait4_AddsItsFishFightTimeOnTopOfBait1To3()
        {
            var game = TestHost.StartPlay();
            // 1000 gold buys exactly Bait1 to Bait4, so nothing may be left.
            CostManager.Instance.SetCost(CostID.Gold, 1000);

            Learn(game, "Fishing", SkillID.Bait1, SkillID.Bait2, SkillID.Bait3, SkillID.Bait4);

            Assert.True(SkillManager.Instance.IsLearned(SkillID.Bait4));
            Assert.Equal(0, CostManager.Instance.GetHaveAmount(CostID.Gold));
            // The buff is the sum of all four baits: Bait4 adds to the others rather than
            // replacing them.
            Assert.Equal(PlayScene.Skill.Bait1.IncreaseFishFightTime + PlayScene.Skill.Bait2.IncreaseFishFightTime
                + PlayScene.Skill.Bait3.IncreaseFishFightTime + PlayScene.Skill.Bait4.IncreaseFishFightTime,
                PlayScene.Buff.BuffManager.Instance.Value(BuffID.FishFightTimeIncrease));
        }

        [Fact]
        public void Bedding1AndHealthyBody_RaiseTheVitalityAndAPLimits()
        {
            var game = TestHost.StartPlay();
            CostManager.Instance.SetCost(CostID.Gold, 380);
            // Limits are read before learning so only each skill's own increase is compared.
            int vitality = CostManager.Instance.GetMaxAmount(CostID.Vitality), ap = CostManager.Instance.GetMaxAmount(CostID.AP);

            Learn(game, "Player", SkillID.Bedding1, SkillID.HealthyBody);

            Assert.Equal(vitality + PlayScene.Skill.Bedding1.IncreaseVitalityAmount, CostManager.Instance.GetMaxAmount(CostID.Vitality));
            Assert.Equal(ap + PlayScene.Skill.HealthyBody.IncreaseMaxAPAmount, CostManager.Instance.GetMaxAmount(CostID.AP));
        }
    }
}
