/*
 * Unlock skill costing 50 gold, with localized name and description and the base's default
 * activation and level-up behaviour.
 */
#nullable enable
namespace Obmelia.PlayScene.Skill
{
    public class UnlockDiamondFish : SkillBase
    {
        public override string Name => GetString("PlayScene/Skill/UnlockDiamondFish/Name");
        public override string Description => GetString("PlayScene/Skill/UnlockDiamondFish/Description");
        public override int NeedGold => 50;
        public override string IconName => "Skill/DiamondFish";
    }
}
