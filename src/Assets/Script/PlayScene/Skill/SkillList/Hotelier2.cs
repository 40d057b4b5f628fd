/*
 * A zero-cost skill with fixed text built from two constants and the shared "Hosteler" icon. Its
 * lifecycle overrides return the SkillBase result with nothing added.
 */
using Spine;

namespace Obmelia.PlayScene.Skill
{
    public class Hotelier2 : SkillBase
    {
        public override string Name
        {
            get { return "旅馆店主Ⅱ"; }
        }

        /// <summary>
        /// A percentage shown with %, so 30 reads as +30% gold from lodging; this class uses it
        /// only in the text.
        /// </summary>
        public const int IncreaseHotelGoldPercentage = 30;
        /// <summary>
        /// A flat amount, shown as +2 consumption per stay; it is the same value Hotelier3 uses,
        /// while the gold percentage differs.
        /// </summary>
        public const int IncreaseHotelUseVitality = 2;
        public override string Description
        {
            get { return $"住宿获得的金币+{IncreaseHotelGoldPercentage}%，住宿本身行动力消耗+{IncreaseHotelUseVitality}"; }
        }

        public override int NeedGold
        {
            get { return 0; }
        }

        public override string IconName
        {
            get
            {
                return "Hosteler";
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
