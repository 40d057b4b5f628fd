/*
 * Defines a skill tier with a favor amount of 6, and overrides only LevelUp, which returns false.
 */
namespace Obmelia.PlayScene.Skill
{
    public class IncreaseAllHeroineFavor3 : SkillBase
    {
        /// <summary>
        /// This is the largest of the three tiers, three times tier 1's 2.
        /// </summary>
        public const int IncreaseFavorAmount = 6;
        public override string Name { get; }
        public override string Description { get; }
        public override int NeedGold { get; }
        public override string IconName { get; }
        public override bool LevelUp() { return false; }
    }
}
