/*
 * First level of a skill that raises the golem's max vitality by 3 for 50 gold. Activate refuses
 * when max vitality is already at or above its ceiling; otherwise it adds 3 and refills vitality.
 * Deactivate takes the 3 back. LevelUp, once CanLevelUp passes, retags this object as Runner2 and
 * swaps Runner1 for Runner2 in the golem's skill set.
 */
#nullable enable
using Obmelia.PlayScene.Status;
using Obmelia.PlayScene.Cost;

namespace Obmelia.PlayScene.Skill
{
    public class Runner1 : SkillBase
    {
        public const int IncreaseMaxVitalityAmount = 3;

        public override string Name => GetString("PlayScene/Skill/Runner1/Name");
        public override string Description => GetString(
            "PlayScene/Skill/Runner1/Description",
            IncreaseMaxVitalityAmount
        );
        public override int NeedGold => 50;
        public override string IconName => "Skill/Runner1";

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
            // Subtracts with no check, undoing the +3 of a successful Activate.
            Golem.MaxVitality -= IncreaseMaxVitalityAmount;

            return true;
        }

        public override bool LevelUp()
        {
            if (!CanLevelUp())
                return false;

            _id = SkillID.Runner2;

            Scene.GolemSkill.RemoveSkill(SkillID.Runner1);
            Scene.GolemSkill.AddSkill(SkillID.Runner2);

            return true;
        }
    }
}
