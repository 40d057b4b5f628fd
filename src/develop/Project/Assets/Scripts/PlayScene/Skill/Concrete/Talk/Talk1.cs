/*
 * First talk skill level, costing 30 gold. Activate and Deactivate simply succeed. Its vitality
 * constant of 5 appears in Talk3's description. LevelUp, after CanLevelUp, retags this object as
 * Talk2 and swaps Talk1 for Talk2 in the golem's skill set.
 */
#nullable enable
namespace Obmelia.PlayScene.Skill
{
    public class Talk1 : SkillBase
    {
        public const int IncreaseTalkVitality = 5;

        public override string Name => GetString("PlayScene/Skill/Talk1/Name");
        public override string Description => GetString("PlayScene/Skill/Talk1/Description");
        public override int NeedGold => 30;
        public override string IconName => "Skill/Talk1";

        public override bool Activate() => true;
        public override bool Deactivate() => true;

        public override bool LevelUp()
        {
            if (!CanLevelUp())
                return false;

            _id = SkillID.Talk2;

            Scene.GolemSkill.RemoveSkill(SkillID.Talk1);
            Scene.GolemSkill.AddSkill(SkillID.Talk2);

            return true;
        }
    }
}
