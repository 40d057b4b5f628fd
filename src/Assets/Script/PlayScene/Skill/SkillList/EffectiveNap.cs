/*
 * A zero-cost skill that overrides only its display text and icon name. Activation, deactivation
 * and level-up fall through to SkillBase unchanged.
 */
using Spine;

namespace Obmelia.PlayScene.Skill
{
    public class EffectiveNap : SkillBase
    {
        public override string Name
        {
            get { return "高效睡眠"; }
        }

        public override string Description
        {
            get { return "打盹时间减半"; }
        }

        public override int NeedGold
        {
            get { return 0; }
        }
        
        public override string IconName
        {
            get
            {
                return "Happy_Zzz";
            }
        }
    }
}
