/*
 * Asks a yes-or-no question for a mini-game sent on the DialogEvent.Called bus. If the player says
 * yes, it starts the game through MiniGameManager.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Home.PlayerRoom;
using UnityEngine;

namespace Obmelia.UI.Window
{
    // The dialog a room object calls for its mini-game: asks the player, then plays the game
    public class MiniGameDialog : MonoBehaviour, ISubscriber
    {
        public static readonly Dictionary<MiniGameID, string> Questions = new()
        {
            { MiniGameID.Spider, "부엌 바닥의 벌레를 잡을까?" },
        };

        /// <summary>
        /// Forget discards Play's result, so subscribers never learn whether the game started.
        /// </summary>
        public void SubscribeObserver() => Observer.Subscribe<MiniGameID>(DialogEvent.Called, this, id => Play(id).Forget());

        public async UniTask<bool> Play(MiniGameID miniGameID)
        {
            // Falls back to the mini-game's name followed by "?" when no preset question exists.
            var question = Questions.TryGetValue(miniGameID, out var text) ? text : $"{MiniGameManager.Instance.GetName(miniGameID)}?";
            // A "no" returns false without touching MiniGameManager.
            if (!await YesOrNoPopup.Ask(question)) return false;
            return await MiniGameManager.Instance.StartMiniGame(miniGameID);
        }
    }
}
