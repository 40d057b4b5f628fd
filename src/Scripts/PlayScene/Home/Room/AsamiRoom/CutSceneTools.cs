using System.Collections.Generic;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Home.AsamiRoom
{
    // The red-dot cut-scenes of Asami's room (label "<Object>__<Time>_<n>"): no scenario holds them; the scene of each
    // is its object's mini-game (the objects' OnMiniGameFinished waits for that game). True when it was cleared.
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
            if (!MiniGames.TryGetValue(key, out var miniGameID)) return false;
            return await MiniGameManager.Instance.StartMiniGame(miniGameID);
        }
    }
}
