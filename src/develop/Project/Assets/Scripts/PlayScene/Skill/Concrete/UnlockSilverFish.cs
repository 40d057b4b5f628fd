/*
 * Unlock skill costing 50 gold, with localized name and description and the base's default
 * activation and level-up behaviour.
 */
#nullable enable
namespace Obmelia.PlayScene.Skill
{
    public class UnlockSilverFish : SkillBase
    {
        public override string Name => GetString("PlayScene/Skill/UnlockSilverFish/Name");
        public override string Description => GetString("PlayScene/Skill/UnlockSilverFish/Description");
        public override int NeedGold => 50;
        public override string IconName => "Skill/SilverFish";
    }
}
