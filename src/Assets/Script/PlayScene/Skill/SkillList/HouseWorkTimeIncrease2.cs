/*
 * A zero-cost skill with fixed text and the shared "House_Work_Time" icon. Activate, Deactivate
 * and LevelUp each return the base check result with nothing added.
 */
using Spine;

namespace Obmelia.PlayScene.Skill
{
    public class HouseWorkTimeIncrease2 : SkillBase
    {
        public override string Name
        {
            get { return "家务时间缩短Ⅱ"; }
        }
        
        /// <summary>
        /// Shown as a 5-second cut in housework time, the same value as every other level; this
        /// class uses it only in the Description text.
        /// </summary>
        public const int IncreaseTimeSecond = 5;
        public override string Description
        {
            get { return $"所有家务的时间都缩短{IncreaseTimeSecond}秒"; }
        }

        public override int NeedGold
        {
            get { return 0; }
        }
        
        public override string IconName
        {
            get
            {
                return "House_Work_Time";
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
