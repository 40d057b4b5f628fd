using Obmelia.PlayScene;

namespace Obmelia.Utilities
{
    // The mini-game clears kept in the save data.
    public class MiniGameDataSaveLoader
    {
        public static MiniGameDataSaveLoader Instance { get; } = new();

        public bool IsClear(MiniGameID miniGameID) => MiniGameManager.Instance != null && MiniGameManager.Instance.IsPassing(miniGameID);
    }
}
