/*
 * A zero-cost skill that, after the SkillBase activation check passes, raises the Vitality limit
 * in CostManager by IncreaseVitalityAmount. Deactivate and LevelUp return only the base results.
 */
using Spine;

namespace Obmelia.PlayScene.Skill
{
    public class Bedding1: SkillBase
    {
        public override string Name
        {
            get { return "睡袋等级Ⅰ"; }
        }

        /// <summary>
        /// Shared by Description and the IncreaseLimit call, so with 5 the text reads +5 and each
        /// Activate that passes the base check raises the Vitality limit by 5.
        /// </summary>
        public const int IncreaseVitalityAmount = 5;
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
                return "Bedding1";
            }
        }

        public override bool Activate()
        {
            if (base.Activate() == false)
                return false;

            //增加状态背包物品
            CostManager.Instance.IncreaseLimit(CostID.Vitality, IncreaseVitalityAmount);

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
