using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Home
{
    public static class MiniGamePopup
    {
        // Plays a room's mini-game; a clear is announced to the room objects (EventKey.OnCompletedMiniGame).
        public static async UniTask<bool> OpenLeaveGuestRoomMiniGameAsync(MiniGameID miniGameID)
        {
            var game = new EnvironmentMiniGame { ID = miniGameID };
            EnvironmentManager.instance.ActiveMiniGame = game;
            game.IsClear = await MiniGameManager.Instance.StartMiniGame(miniGameID);
            if (game.IsClear) EventManager.Notify(EventKey.OnCompletedMiniGame, miniGameID);
            return game.IsClear;
        }
    }
}
