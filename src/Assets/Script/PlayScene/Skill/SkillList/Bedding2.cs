/*
 * A zero-cost skill whose Name, Description and IconName are fixed text. Activate, Deactivate and
 * LevelUp each return exactly what the SkillBase versions return and add no step of their own.
 */
using Spine;

namespace Obmelia.PlayScene.Skill
{
    public class Bedding2 : SkillBase
    {
        public override string Name
        {
            get { return "睡袋等级Ⅱ"; }
        }

        /// <summary>
        /// Read only by Description in this class, so with 8 the text shows +8 inside the bracketed
        /// tags; no call here passes it to CostManager.
        /// </summary>
        public const int IncreaseVitalityAmount = 8;
        public override string Description
        {
            get { return $"当前[0.00ff00]体力上限+{IncreaseVitalityAmount}[-]"; }
        }

        public override int NeedGold
        {
            get { return 0; }
        }
        
        public override string IconName
        {
            get
            {
                return "Bedding2";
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
