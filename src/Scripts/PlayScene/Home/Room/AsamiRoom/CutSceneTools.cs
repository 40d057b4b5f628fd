using System.Collections.Generic;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Home.AsamiRoom
{
    // The red-dot cut-scenes of Asami's room: each plays its object's mini-game (label "<Object>__<Time>_<n>");
    // true when the mini-game was cleared.
    public static class CutSceneTools
    {
        public static readonly Dictionary<string, MiniGameID> MiniGames = new()
        {
            { "AsamiBed", MiniGameID.AsamiRoomRedDot__FixAsamiBed },
            { "AsamiPloush", MiniGameID.AsamiRoomRedDot__CleanFoxPlush },
            { "Laptop", MiniGameID.AsamiRoomRedDot__FixLaptop },
        };

        public static async UniTask<bool> StartCutSceneAndWait(string label)
        {
            var index = label.IndexOf("__", System.StringComparison.Ordinal);
            var key = index < 0 ? label : label.Substring(0, index);
            if (!MiniGames.TryGetValue(key, out var miniGameID) || MiniGameManager.Instance == null) return false;
            return await MiniGameManager.Instance.StartMiniGame(miniGameID);
        }
    }
}
