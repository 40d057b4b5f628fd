/*
 * A zero-cost skill with fixed display text that shares the "Dexterity" icon with its sibling
 * levels. Its lifecycle overrides only relay the SkillBase result.
 */
using Spine;

namespace Obmelia.PlayScene.Skill
{
    public class Dexterity2: SkillBase
    {
        public override string Name
        {
            get { return "灵巧等级Ⅱ"; }
        }

        /// <summary>
        /// Appears in Description followed by %, so 10 reads as a 10% fish gold bonus; this class
        /// only uses it to build that text.
        /// </summary>
        public const int IncreaseFishGoldPercentage = 10;
        public override string Description
        {
            get { return $"钓上来的鱼获得的金币数量+{IncreaseFishGoldPercentage}%"; }
        }

        public override int NeedGold
        {
            get { return 0; }
        }
        
        public override string IconName
        {
            get
            {
                return "Dexterity";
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
