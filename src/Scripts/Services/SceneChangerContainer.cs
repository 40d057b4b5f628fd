/*
 * ChangeScene replaces the whole scene. It fades in the loading UI, lets the old handler unload,
 * loads the named scene, looks up its ISceneHandler, and runs that handler after the fade-out.
 * LoadScene and UnLoadScene add or remove a scene alongside the current one and leave CurrentScene
 * and CurrentHandler untouched. The enum member's name serves as the scene name both for loading
 * and for the handler lookup.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Obmelia
{
    // Changes scenes: unloads the current handler, loads the next scene and runs its handler, behind a loading UI.
    public class SceneChangerContainer : MonoBehaviourSingleton<SceneChangerContainer>
    {
        [SerializeField] public LoadingUIBase _loadingUI;
        [SerializeField] public float _fadeTime = 0.5f;

        public ISceneHandler CurrentHandler { get; private set; }
        public Constants.SceneIndex CurrentScene { get; private set; }
        public bool IsChanging { get; private set; }

        public async UniTask ChangeScene(Constants.SceneIndex scene)
        {
            IsChanging = true;
            if (_loadingUI != null)
            {
                _loadingUI.Show(_fadeTime).Forget();
                // The wait matches the fade time, so the loading UI covers the screen before the
                // old scene unloads. Show itself is not awaited.
                await UniTask.Delay(System.TimeSpan.FromSeconds(_fadeTime));
            }

            if (CurrentHandler != null)
                await CurrentHandler.OnSceneUnload();

            await new SceneLoader { _sceneName = scene.ToString() }.LoadScene();
            // CurrentScene and CurrentHandler change only after the load has finished.
            CurrentScene = scene;
            CurrentHandler = FindHandler(scene);

            if (_loadingUI != null)
                await _loadingUI.Hide(_fadeTime);
            // IsChanging is cleared before the new handler runs, so the handler's OnSceneLoad
            // already sees the change as finished.
            IsChanging = false;

            await RunHandler(CurrentHandler);
        }

        public async UniTask LoadScene(Constants.SceneIndex scene)
        {
            await new AdditiveSceneLoader { _sceneName = scene.ToString() }.LoadScene();
            await RunHandler(FindHandler(scene));
        }

        public async UniTask UnLoadScene(Constants.SceneIndex scene)
        {
            var handler = FindHandler(scene);
            if (handler != null)
                await handler.OnSceneUnload();
            await new AdditiveSceneLoader { _sceneName = scene.ToString() }.UnloadScene();
        }

        static async UniTask RunHandler(ISceneHandler handler)
        {
            if (handler == null) return;
            // Localized text is applied before OnSceneLoad, so the scene's entry point runs with
            // its texts already set.
            if (handler is ILocalizable localizable)
                await localizable.ApplyLocalizeData();
            await handler.OnSceneLoad();
        }

        static ISceneHandler FindHandler(Constants.SceneIndex scene)
        {
            foreach (var root in SceneManager.GetSceneByName(scene.ToString()).GetRootGameObjects())
            {
                // The true argument includes inactive objects. The first handler found, in root
                // order, wins; null means the scene runs without a handler.
                var handler = root.GetComponentInChildren<ISceneHandler>(true);
                if (handler != null) return handler;
            }
            return null;
        }
    }
}
