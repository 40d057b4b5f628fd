using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia;
using Obmelia.PlayScene;

namespace Tuning.Character.Enemy
{
    // Scene changes asked for by the Asami room events: the event ends (done unless replayed in the gallery), then the
    // named scene loads; her room's "scenes" are mini-games of the play scene
    public static class LoadSceneHelper
    {
        static readonly Dictionary<string, MiniGameID> MiniGames = new()
        {
            { "AsamiSpaceShip", MiniGameID.AsamiRoomSpaceShip },
            { "CloudSky", MiniGameID.AsamiRoomGalaxyStar },
        };

        public static string LastScene { get; private set; }

        public static async UniTask FadeLoadSceneWithLoading(string sceneName)
        {
            LastScene = sceneName;
            var events = EventManager.Instance;
            if (events != null && events.IsEventMode)
            {
                var id = events._playingEventID;
                events.ActivateEvent();
                if (GallerySceneHandler.Instance == null && id != EventID.None)
                {
                    events.RemoveActivated(id);
                    await events.CompleteEvent(id);
                }
            }
            if (MiniGames.TryGetValue(sceneName, out var miniGame))
            {
                if (MiniGameManager.Instance != null) await MiniGameManager.Instance.StartMiniGame(miniGame);
            }
            else if (Enum.TryParse<Obmelia.Constants.SceneIndex>(sceneName, out var scene) && SceneChangerContainer.Instance != null)
                await SceneChangerContainer.Instance.ChangeScene(scene);
        }
    }
}
