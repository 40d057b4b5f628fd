using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    public static class MiniGameHelper
    {
        // The mini-game is in the scene, not cleared yet, and no other one is playing.
        public static bool CanBeCleared(MiniGameID miniGameID)
        {
            var manager = MiniGameManager.Instance;
            // Checks _miniGames for null before the lookup. A scene without mini-games therefore
            // answers false instead of throwing.
            return manager != null && manager._miniGames != null && manager._miniGames.ContainsKey(miniGameID)
                   && !manager.IsPlaying && !manager.IsPassing(miniGameID);
        }

        // Plays the mini-game; false when it can't be played now (the caller tells the player why).
        public static async UniTask<bool> PlayMiniGameAsync(MiniGameID miniGameID)
        {
            if (!CanBeCleared(miniGameID)) return false;
            // Instance is non-null here, because CanBeCleared checked it.
            await MiniGameManager.Instance.StartMiniGame(miniGameID);
            return true;
        }
    }
}
