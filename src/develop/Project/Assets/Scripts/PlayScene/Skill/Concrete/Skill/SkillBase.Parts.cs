namespace Obmelia.PlayScene.Skill
{
    public interface ISkill
    {
        string Name { get; }
        string Description { get; }
        int NeedGold { get; }
        bool Activate();
        bool Deactivate();
        bool LevelUp();
    }

    public partial class SkillBase
    {
        // The player's save data (gold) as the skills read it
        public static GameDataManager.UserDataView Data => GameDataManager.UserData;

        // The id the skill's master data is kept under
        public SkillID DataID => _id;

        public static string GetString(string key, params object[] args) =>
            args.Length == 0 ? LocalizeManager.LocalizeText(key) : string.Format(LocalizeManager.LocalizeText(key), args);
    }
}
