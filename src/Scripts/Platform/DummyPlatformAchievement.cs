/*
 * Implements the achievement interface with no effect: every add, set, unlock, earn and reset
 * returns true without storing anything, and GetAchievementValue returns default(T), for example 0
 * for int or null for string.
 */
namespace Obmelia.Platform
{
    public class DummyPlatformAchievement : IPlatformAchievement
    {
        public bool AddAchievementValue<T>(string name, T value)
        {
            return true;
        }

        public bool SetAchievementValue<T>(string name, T value)
        {
            return true;
        }

        public T GetAchievementValue<T>(string name)
        {
            return default(T);
        }
        public bool UnlockAchievement(string name)
        {
            return true;
        }

        public bool EarnAchievement(string name)
        {
            return true;
        }

        public bool ResetAllAchievement()
        {
            return true;
        }
    }
}
