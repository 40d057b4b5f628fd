/*
 * The same table-driven skill as Bait1 and Bait2: every property reads its DataID row when
 * accessed, and each action returns the base result unchanged.
 */
namespace Obmelia.PlayScene.Skill
{
    public class Bait3 : SkillBase
    {
        public const int IncreaseFishFightTime = 1;
        
        public override string Name => DataManager.Instance.Skill.Get((int)DataID).Name;
        public override string Description => DataManager.Instance.Skill.Get((int)DataID).Description;
        public override int NeedGold => DataManager.Instance.Skill.Get((int)DataID).NeedGold;
        /// <summary>
        /// Uses the row's Name as the icon name.
        /// </summary>
        public override string IconName => DataManager.Instance.Skill.Get((int)DataID).Name;


        public override bool Activate()
        {
            // Returns false when the base refuses activation; otherwise true.
            if (!base.Activate())
                return false;

            return true;
        }
        
        public override bool Deactivate()
        {
            // Mirrors the base result without extra work.
            if (!base.Deactivate())
                return false;

            return true;
        }
        
        public override bool LevelUp()
        {
            // Level-up passes through the base check unchanged.
            if (!base.LevelUp())
                return false;

            return true;
        }
    }

}
