/*
 * Final talk skill level, costing 100 gold. Its description lists Talk1's vitality bonus, Talk2's
 * favor bonus and its own vitality bonus of 5. LevelUp only reports whether CanLevelUp passes and
 * changes nothing.
 */
#nullable enable
namespace Obmelia.PlayScene.Skill
{
    public class Talk3 : SkillBase
    {
        public const int IncreaseTalkVitality = 5;

        public override string Name => GetString("PlayScene/Skill/Talk3/Name");
        public override string Description => GetString("PlayScene/Skill/Talk3/Description", Talk1.IncreaseTalkVitality, Talk2.IncreaseTalkFavor, IncreaseTalkVitality);
        public override int NeedGold => 100;
        public override string IconName => "Skill/Talk3";

        public override bool Activate() => true;
        public override bool Deactivate() => true;

        public override bool LevelUp()
        {
            if (!CanLevelUp())
                return false;

            return true;
        }
    }
}
