/*
 * Second talk skill level, costing 50 gold. Its description shows the favor bonus of 1, which
 * Talk3's description also lists. Activate and Deactivate simply succeed. LevelUp retags this
 * object as Talk3 and swaps Talk2 for Talk3 in the skill set.
 */
#nullable enable

namespace Obmelia.PlayScene.Skill
{
    public class Talk2 : SkillBase
    {
        public const int IncreaseTalkFavor = 1;

        public override string Name => GetString("PlayScene/Skill/Talk2/Name");
        public override string Description => GetString("PlayScene/Skill/Talk2/Description", IncreaseTalkFavor);
        public override int NeedGold => 50;
        public override string IconName => "Skill/Talk2";

        public override bool Activate() => true;
        public override bool Deactivate() => true;

        public override bool LevelUp()
        {
            if (!CanLevelUp())
                return false;

            _id = SkillID.Talk3;

            Scene.GolemSkill.RemoveSkill(SkillID.Talk2);
            Scene.GolemSkill.AddSkill(SkillID.Talk3);

            return true;
        }
    }
}
