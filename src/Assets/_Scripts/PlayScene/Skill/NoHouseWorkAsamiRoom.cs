/*
 * Defines a skill that overrides only its four descriptive properties, with no behavior methods.
 */
namespace Obmelia.PlayScene.Skill
{
    public class NoHouseWorkAsamiRoom : SkillBase
    {
        public override string Name { get; }
        public override string Description { get; }
        public override int NeedGold { get; }
        public override string IconName { get; }
    }
}
