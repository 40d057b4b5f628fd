using System.Collections.Generic;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Event
{
    // The event scenes' screen changes: the scenes loaded for a story (map, event, room, gallery), the fade between
    // them and the camera and scene-change steps that wait for the fade
    public class ScreenTransition
    {
        public static ScreenTransition Instance { get; } = new();

        public readonly HashSet<SceneID> LoadedScenes = new();
        public MapID CurrentMap = MapID.Home;
        public bool FadeEnded { get; private set; } = true;

        public async UniTask LoadScene(SceneID sceneID)
        {
            FadeEnded = false;
            LoadedScenes.Add(sceneID);
            await UniTask.Delay((int)(MonoBehaviourEventBase.FadeDuration * 1000));
            FadeEnded = true;
        }

        public UniTask LoadScene_Gallery() => LoadScene(SceneID.Gallery);

        public void UnLoadScene_Event()
        {
            LoadedScenes.Remove(SceneID.MapEvent);
            LoadedScenes.Remove(SceneID.LivingRoomEvent);
        }

        // The spots take the (new) time of day
        public void LoadScene_TimelyRefreshes() => SpotManager.Instance?.RefreshTimely();

        public void FadeIn(float seconds)
        {
            FadeEnded = false;
            UniTask.Delay((int)(seconds * 1000)).ContinueWith(() => FadeEnded = true).Forget();
        }

        public void AddEvent(TransitionEvent transitionEvent) => transitionEvent.Run(this).Forget();
    }
}
