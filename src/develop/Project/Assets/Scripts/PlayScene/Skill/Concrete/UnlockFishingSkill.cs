/*
 * Unlock skill costing 10 gold, with localized name and description and the base's default
 * activation and level-up behaviour.
 */
#nullable enable
namespace Obmelia.PlayScene.Skill
{
    public class UnlockFishingSkill : SkillBase
    {
        public override string Name => GetString("PlayScene/Skill/UnlockFishingSkill/Name");
        public override string Description => GetString("PlayScene/Skill/UnlockFishingSkill/Description");
        public override int NeedGold => 10;
        public override string IconName => "Skill/Fishing";
    }
}
