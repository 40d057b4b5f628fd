/*
 * Unlock skill costing 10 gold, using the shell icon and the base's default activation and
 * level-up behaviour.
 */
#nullable enable
namespace Obmelia.PlayScene.Skill
{
    public class UnlockSeaFishing : SkillBase {
        public override string Name => GetString("PlayScene/Skill/UnlockSeaFishing/Name");
        public override string Description => GetString("PlayScene/Skill/UnlockSeaFishing/Description");
        public override int NeedGold => 10;
        public override string IconName => "Skill/Shell";
    }
}
