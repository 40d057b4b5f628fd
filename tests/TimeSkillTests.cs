/*
 * Checks the day clock, the AP, vitality and gold costs, and the skill tree through the test host.
 * Start opens a play session and hands back TimeManager's instance. Sleep advances slots up to
 * Night while reading the scenes that passing time starts, then clicks once more and lets the host
 * play out the night of the recorded day. Tests set amounts directly with CostManager and drive
 * NextTime and the skill window by clicks. They then compare the managers, the saved time data and
 * the HUD text returned by Look.
 */
using System.Linq;
using Obmelia.PlayScene;
using Xunit;

namespace Obmelia.Tests
{
    // Time of day and sleep, the costs (gold, AP, vitality) and the skill tree
    public class TimeSkillTests
    {
        /// <summary>
        /// Command reused for every time advance.
        /// </summary>
        const string Next = "click Main/Canvas/TimeUI/NextTime";

        static Host.Game Start(out TimeManager time)
        {
            var game = TestHost.StartPlay();
            time = TimeManager.Instance;
            return game;
        }

        static CostManager Costs => CostManager.Instance;

        // Next until the night, reading through the story scenes that the passing time starts, then once more to sleep
        static void Sleep(Host.Game game, TimeManager time)
        {
            // At most 10 advances; if Night is not reached, the assert below fails instead of the
            // loop running on.
            for (int i = 0; i < 10 && time.CurrentTime != TimeID.Night; i++) { game.Run(Next, "wait 2"); game.ReadScenario(); }
            Assert.Equal(TimeID.Night, time.CurrentTime);
            // The day is read before the last advance, so PlayNight gets the day that is ending.
            int day = time.CurrentDay;
            game.Run(Next, "wait 1");
            game.PlayNight(day);
        }

        [Fact]
        public void NextTime_AdvancesOneSlotAndIsSaved()
        {
            var game = Start(out var time);
            // A new session starts on day 1 in the morning. One advance gives Noon, with the time
            // slider's value expected at 1.
            Assert.Equal((1, TimeID.Morning), (time.CurrentDay, time.CurrentTime));

            game.Run(Next, "wait 2");

            Assert.Equal(TimeID.Noon, time.CurrentTime);
            Assert.Equal(TimeID.Noon, DataRepositoryManager.Instance.GetTimeData().Time);
            Assert.Equal(1f, Host.Game.Require("Main/Canvas/TimeUI/TimeSlider").GetComponent<UnityEngine.UI.Slider>().value);
        }

        [Fact]
        public void NextTimeAtNight_SleepsToTheNextMorningAndRestoresVitality()
        {
            var game = Start(out var time);
            // The start holds 50 vitality, so spending 30 succeeds; sleeping must refill it to the
            // maximum.
            Assert.True(Costs.UseCost(CostID.Vitality, 30));

            Sleep(game, time);

            Assert.Equal((2, TimeID.Morning), (time.CurrentDay, time.CurrentTime));
            Assert.Contains("2일차", Host.Game.Look());
            Assert.Equal(Costs.GetMaxAmount(CostID.Vitality), Costs.GetHaveAmount(CostID.Vitality));
            Assert.False(time.IsGoingNextDay);
        }

        [Fact]
        public void Hud_ShowsApVitalityAndGoldAndFollowsTheirChanges()
        {
            var game = Start(out var time);
            var hud = Host.Game.Look();
            // Starting HUD values: 3 of 3 AP, 50 of 50 vitality and 0 gold.
            foreach (var (text, amount) in new[] { ("AP", 3), ("MaxAP", 3), ("Vitality", 50), ("MaxVitality", 50), ("Gold", 0) })
                Assert.Contains($"Main/Canvas/CommonUI/HUD/Cost/{text}: {amount}", hud);

            // a skill bought with the gold: the HUD's gold follows
            Costs.SetCost(CostID.Gold, 100);
            game.Run("click Main/Canvas/CommonUI/HUD/BottomBar/Panel/Skill", "click Main/Canvas/SkillUI/Tabs/Player",
                "click Main/Canvas/SkillUI/Trees/Player/Runner1", "click Main/Canvas/SkillUI/Info/Learn");
            Assert.Contains("Main/Canvas/CommonUI/HUD/Cost/Gold: 50", Host.Game.Look());

            // skills that raise the limits: the HUD's max AP and max vitality follow
            Costs.SetCost(CostID.Gold, 380);
            int maxVitality = Costs.GetMaxAmount(CostID.Vitality);
            game.Run("click Main/Canvas/SkillUI/Trees/Player/Bedding1", "click Main/Canvas/SkillUI/Info/Learn",
                "click Main/Canvas/SkillUI/Trees/Player/HealthyBody", "click Main/Canvas/SkillUI/Info/Learn");
            hud = Host.Game.Look();
            Assert.Contains($"Main/Canvas/CommonUI/HUD/Cost/MaxVitality: {maxVitality + PlayScene.Skill.Bedding1.IncreaseVitalityAmount}", hud);
            Assert.Contains($"Main/Canvas/CommonUI/HUD/Cost/MaxAP: {3 + PlayScene.Skill.HealthyBody.IncreaseMaxAPAmount}", hud);
        }

        [Fact]
        public void NextTime_IsBlockedWhileAnEventPlays()
        {
            var game = Start(out var time);
            game.Run(Next, "wait 2");   // Asami's galaxy star scene starts
            var slot = time.CurrentTime;
            // Event mode is on, so the second NextTime must leave the slot unchanged and the
            // button non-interactable.
            Assert.True(EventManager.Instance.IsEventMode);

            game.Run(Next, "wait 2");

            Assert.Equal(slot, time.CurrentTime);
            Assert.False(Host.Game.Require("Main/Canvas/TimeUI/NextTime").GetComponent<UnityEngine.UI.Button>().interactable);
        }

        [Fact]
        public void SpentAP_RefillsOnTheNextTimeSlot()
        {
            var game = Start(out var time);
            // AP set to 0: one slot later the HUD amount must be 1, not the maximum of 3.
            Costs.SetCost(CostID.AP, 0);   // the AP spent on chores

            game.Run(Next, "wait 2");

            Assert.Equal(1, Costs.GetHaveAmount(CostID.AP));
        }

        [Fact]
        public void LearnInvest_PaysAndBringsDailyGold()
        {
            var game = Start(out var time);
            // Learning Invest1 from 1000 gold must leave 0. After one sleep, gold must equal
            // exactly one DailyGetGold.
            Costs.SetCost(CostID.Gold, 1000);

            game.Run("click Main/Canvas/CommonUI/HUD/BottomBar/Panel/Skill", "click Main/Canvas/SkillUI/Tabs/Work",
                "click Main/Canvas/SkillUI/Trees/Work/Invest1", "click Main/Canvas/SkillUI/Info/Learn");

            Assert.True(SkillManager.Instance.IsLearned(SkillID.Invest1));
            Assert.Equal(0, Costs.GetHaveAmount(CostID.Gold));
            Sleep(game, time);
            Assert.Equal(Obmelia.PlayScene.Skill.Invest1.DailyGetGold, Costs.GetHaveAmount(CostID.Gold));
            // the HUD shows the morning's gold
            Assert.Contains($"Main/Canvas/CommonUI/HUD/Cost/Gold: {Obmelia.PlayScene.Skill.Invest1.DailyGetGold}", Host.Game.Look());
        }

        [Fact]
        public void Learn_RefusedWithoutGoldOrParentSkill()
        {
            var game = Start(out _);
            // 999 gold must not buy Invest1, which costs 1000 here.
            Costs.SetCost(CostID.Gold, 999);

            game.Run("click Main/Canvas/CommonUI/HUD/BottomBar/Panel/Skill", "click Main/Canvas/SkillUI/Tabs/Work",
                "click Main/Canvas/SkillUI/Trees/Work/Invest1", "click Main/Canvas/SkillUI/Info/Learn");
            Assert.False(SkillManager.Instance.IsLearned(SkillID.Invest1));

            // With 5000 gold, Invest2 is still refused while its parent Invest1 is unlearned, and
            // the gold stays untouched.
            Costs.SetCost(CostID.Gold, 5000);
            game.Run("click Main/Canvas/SkillUI/Trees/Work/Invest2", "click Main/Canvas/SkillUI/Info/Learn");
            Assert.False(SkillManager.Instance.IsLearned(SkillID.Invest2));
            Assert.Equal(5000, Costs.GetHaveAmount(CostID.Gold));
        }

        // every skill of a tree, each after its parent: the last one left is learned too
        [Fact]
        public void Learn_TheLastUnlearnedSkillOfATree()
        {
            var game = Start(out _);
            Costs.SetCost(CostID.Gold, 5000);
            // Flattens each Player tab row's family in table order; the clicks below follow that
            // order.
            var skills = SkillDataLoader.Table.Where(t => t.tab == SkillTabID.Player).SelectMany(t => t.family).ToList();

            game.Run("click Main/Canvas/CommonUI/HUD/BottomBar/Panel/Skill", "click Main/Canvas/SkillUI/Tabs/Player");
            foreach (var (id, _) in skills)
                game.Run($"click Main/Canvas/SkillUI/Trees/Player/{id}", "click Main/Canvas/SkillUI/Info/Learn");

            Assert.True(SkillManager.Instance.IsLearned(skills[^1].id));
            // The gold check holds only if every learn succeeded: 5000 minus the sum of all the
            // tree's prices.
            Assert.Equal(5000 - skills.Sum(s => s.price), Costs.GetHaveAmount(CostID.Gold));
        }
    }
}
