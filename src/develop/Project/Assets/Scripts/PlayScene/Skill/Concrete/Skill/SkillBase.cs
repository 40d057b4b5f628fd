/*
 * Common base for golem skills. It holds the skill ID set by Init, declares the name, description,
 * gold cost and icon each skill supplies, and defaults Activate and Deactivate to success.
 * CanLevelUp checks a level cap derived from the ID, then gold. CannotLevelUpReason reports which
 * check fails. The default LevelUp removes the skill from the golem's skill set once the check
 * passes.
 */
#nullable enable
namespace Obmelia.PlayScene.Skill
{
    public abstract partial class SkillBase : ISkill, IInitializable<SkillID>
    {
        public SkillID _id;

        public virtual int MaxLevel => 1;
        public abstract string Name { get; }
        public abstract string Description { get; }
        public abstract int NeedGold { get; }
        public virtual string IconName => "Skill/Dummy";

        public virtual void Init(SkillID id)
        {
            _id = id;
        }

        public virtual bool CanLevelUp()
        {
            // Blocked when MaxLevel is at most the ID's integer value plus one. With the default
            // MaxLevel of 1, an ID of value 0 is already blocked.
            if (MaxLevel <= (int)_id + 1) return false;
            return Data.Gold >= NeedGold;
        }

        public string CannotLevelUpReason()
        {
            if (MaxLevel <= (int)_id + 1)
            {
                return GetString("PlayScene/Skill/Levelup/MaxLevel");
            }
            else if (Data.Gold < NeedGold)
            {
                return GetString("PlayScene/Skill/Levelup/NotEnoughGold");
            }
            else
            {
                // Returned when neither the level cap nor the gold check fails.
                return GetString("PlayScene/Skill/Levelup/AlreadyLostSkillTree");
            }
        }

        public virtual bool Activate() => true;
        public virtual bool Deactivate() => true;

        public virtual bool LevelUp()
        {
            if (!CanLevelUp())
                return false;

            // The result is whatever RemoveSkill reports.
            return Scene.GolemSkill.RemoveSkill(_id);
        }
    }
}
