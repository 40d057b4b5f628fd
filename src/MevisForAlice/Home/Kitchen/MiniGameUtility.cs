using System.Collections.Generic;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Home.Kitchen
{
    /// <summary>
    /// Ids missing from Games play the mini-game of the same id, e.g. MINI_PAN plays
    /// MINI_PAN_GAS_OFF but any other id plays itself.
    /// </summary>
    public static class MiniGameUtility
    {
        // The kitchen objects' game ids and the mini-games they play
        public static readonly Dictionary<MiniGameID, MiniGameID> Games = new()
        {
            { MiniGameID.MINI_PAN, MiniGameID.MINI_PAN_GAS_OFF },
            { MiniGameID.MINI_DISH_WASHING, MiniGameID.MsTableCleaning },
        };

        // Plays the object's mini-game; true when it was cleared (false when it failed or another game is playing).
        public static UniTask<bool> StartGame(MiniGameID miniGameID, object owner) =>
            MiniGameManager.Instance.StartMiniGame(Games.TryGetValue(miniGameID, out var mapped) ? mapped : miniGameID);

        // Today's run of the game is still to come (it was not cleared yet).
        public static bool IsTodayStart(MiniGameID miniGameID) => !GameManager.Instance.CurrentPlayData.IsTodayGameClear(miniGameID);
    }
}
