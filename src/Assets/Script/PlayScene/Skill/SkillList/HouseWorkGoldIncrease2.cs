/*
 * A zero-cost skill with fixed text and the shared "HouseWorkMoney" icon. Activate, Deactivate and
 * LevelUp return whatever the SkillBase checks return.
 */
using Spine;

namespace Obmelia.PlayScene.Skill
{
    public class HouseWorkGoldIncrease2 : SkillBase
    {
        public override string Name
        {
            get { return "家务金钱提升Ⅱ"; }
        }

        public const int IncreaseGoldAmount = 100;
        public override string Description
        {
            get { return $"所有家务最后获得的金币数额+{IncreaseGoldAmount}"; }
        }

        public override int NeedGold
        {
            get { return 0; }
        }
        
        public override string IconName
        {
            get
            {
                return "HouseWorkMoney";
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
