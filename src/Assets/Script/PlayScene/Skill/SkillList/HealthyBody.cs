/*
 * A zero-cost skill with fixed name, icon and description text. Activate, Deactivate and LevelUp
 * return the SkillBase result and add no step.
 */
using Spine;

namespace Obmelia.PlayScene.Skill
{
    public class HealthyBody : SkillBase
    {
        public override string Name
        {
            get { return "健康体魄"; }
        }

        /// <summary>
        /// Read only by Description, so 1 appears as +1 to the action-point limit; no method in
        /// this class passes it to a manager.
        /// </summary>
        public const int IncreaseMaxAPAmount = 1;
        public override string Description
        {
            get { return $"当前行动力上限+{IncreaseMaxAPAmount}"; }
        }

        public override int NeedGold
        {
            get { return 0; }
        }

        public override string IconName
        {
            get
            {
                return "Health";
            }
        }

        public override bool Activate()
        {
            if (base.Activate() == false)
                return false;

            return true;
        }

        public override bool Deactivate()
        {
            if (base.Deactivate() == false)
                return false;

            return true;
        }

        public override bool LevelUp()
        {
            if (base.LevelUp() == false)
                return false;

            return true;
        }
    }
}
