/*
 * Final level of the max-vitality skill: a bonus of 7 for 200 gold. Its description lists all
 * three bonuses: 3, 5 and 7. Activate adds 7 and refills vitality unless max vitality is already
 * at its ceiling. Deactivate removes 7.
 */
#nullable enable
using Obmelia.PlayScene.Status;
using Obmelia.PlayScene.Cost;

namespace Obmelia.PlayScene.Skill
{
    public class Runner3 : SkillBase
    {
        public const int IncreaseMaxVitalityAmount = 7;

        public override string Name => GetString("PlayScene/Skill/Runner3/Name");
        public override string Description => GetString(
            "PlayScene/Skill/Runner3/Description",
            Runner1.IncreaseMaxVitalityAmount,
            Runner2.IncreaseMaxVitalityAmount,
            IncreaseMaxVitalityAmount
        );
        public override int NeedGold => 200;
        public override string IconName => "Skill/Runner3";

        public override bool Activate()
        {
            if (Golem.MaxVitality >= Golem.MaxMaxVitality)
            {
                return false;
            }
            else
            {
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

        /// <summary>
        /// There is no next level, so this only reports whether CanLevelUp passes and changes
        /// neither the ID nor the skill set.
        /// </summary>
        public override bool LevelUp()
        {
            if (!CanLevelUp())
                return false;

            return true;
        }
    }
}
