/*
 * Unlock skill costing 50 gold, with localized text and the base's default activation,
 * deactivation and level-up behaviour.
 */
#nullable enable


namespace Obmelia.PlayScene.Skill
{
    public class UnlockIrochi : SkillBase
    {
        public override string Name => GetString("PlayScene/Skill/UnlockIrochi/Name");
        public override string Description => GetString("PlayScene/Skill/UnlockIrochi/Description");
        public override int NeedGold => 50;
        public override string IconName => "Skill/Irochi";
    }
}
