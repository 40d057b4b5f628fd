using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Home.PlayerRoom;

namespace Obmelia.GameSystem
{
    // The popup of a room object (by its key): asks whether to do the object's chore, then plays its mini-game
    public static class ObjectPopupAsync
    {
        public static readonly Dictionary<string, (string Question, MiniGameID MiniGame)> Popups = new()
        {
            { "_openedRefrigerator", ("냉장고를 정리할까?", MiniGameID.MsRefrigerator) },
        };

        public static async UniTask<bool> Show(string key)
        {
            if (!Popups.TryGetValue(key, out var popup) || !await YesOrNoPopup.Ask(popup.Question)) return false;
            return await MiniGameManager.Instance.StartMiniGame(popup.MiniGame);
        }
    }
}
