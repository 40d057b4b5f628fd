/*
 * Second level of the max-vitality skill: a bonus of 5 for 100 gold. Its description shows
 * Runner1's bonus of 3 next to its own 5. Activate and Deactivate follow Runner1, with the same
 * ceiling check and refill. LevelUp retags this object as Runner3 and swaps Runner2 for Runner3 in
 * the golem's skill set.
 */
#nullable enable
using Obmelia.PlayScene.Status;
using Obmelia.PlayScene.Cost;

namespace Obmelia.PlayScene.Skill
{
    public class Runner2 : SkillBase
    {
        public const int IncreaseMaxVitalityAmount = 5;

        public override string Name => GetString("PlayScene/Skill/Runner2/Name");
        public override string Description => GetString(
            "PlayScene/Skill/Runner2/Description",
            Runner1.IncreaseMaxVitalityAmount,
            IncreaseMaxVitalityAmount
        );
        public override int NeedGold => 100;
        public override string IconName => "Skill/Runner2";

        public override bool Activate()
        {
            if (Golem.MaxVitality >= Golem.MaxMaxVitality)
            {
                return false;
            }
            else
            {
                // The ceiling is checked before adding, so a value 1 below the ceiling still
                // receives the full 5.
                Golem.MaxVitality += IncreaseMaxVitalityAmount;
                Vitality.FillVitality();

                return true;
            }
        }

        public override bool Deactivate()
        {
            Golem.MaxVitality -= IncreaseMaxVitalityAmount;

            return true;
        }

        public override bool LevelUp()
        {
            if (!CanLevelUp())
                return false;

            _id = SkillID.Runner3;

            Scene.GolemSkill.RemoveSkill(SkillID.Runner2);
            Scene.GolemSkill.AddSkill(SkillID.Runner3);

            return true;
        }
    }
}
