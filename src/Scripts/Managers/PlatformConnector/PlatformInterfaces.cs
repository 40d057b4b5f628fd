using Cysharp.Threading.Tasks;

namespace Obmelia
{
    // A store platform the game signs in to
    public interface IPlatform
    {
        UniTask Connect();
        void Disconnect();
    }

    // Achievements and the stats behind them
    public interface IPlatformAchievement
    {
        bool AddAchievementValue<T>(string name, T value);
        bool SetAchievementValue<T>(string name, T value);
        T GetAchievementValue<T>(string name);
        bool UnlockAchievement(string name);
        bool EarnAchievement(string name);
        bool ResetAllAchievement();
    }

    // Where the platform keeps the save files
    public interface IPlatformSaveFileRepository
    {
        bool Save(string fileName, string contents);
        string Load(string fileName);
    }
}
