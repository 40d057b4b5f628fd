namespace Obmelia.PlayScene
{
    // Save-data checks of the home chores and the effect settings.
    public static class Save
    {
        public static readonly HomeMiniGameSave HomeMiniGame = new();
        public static readonly ConfigSave Config = new();

        public class HomeMiniGameSave
        {
            public const int DailyPlayCount = 1;

            public static MiniGameDTO Data(MiniGameID id) => DataRepositoryManager.Instance.GetMiniGameData(id);

            public bool IsGameCleared(MiniGameID id) => Data(id)?.IsComplete ?? false;

            // the chore was reset for the day (not cleared yet)
            public bool IsGameReset(MiniGameID id) => !IsGameCleared(id);

            public int RemainingGameCount(MiniGameID id) => IsGameCleared(id) ? 0 : DailyPlayCount;
        }

        public class ConfigSave
        {
            public bool EffectClearFxUsed = true;
        }
    }
}
