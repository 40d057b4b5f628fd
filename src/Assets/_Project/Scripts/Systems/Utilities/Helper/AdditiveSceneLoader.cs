/*
 * Loads one scene by name additively and unloads it, logging the start and end of each. Unloading
 * waits until the scene reports loaded, deactivates its root objects, then unloads it.
 */
using System.Runtime.CompilerServices;
using Logger = Util.Logger;
using Cysharp.Threading.Tasks;
using UnityEngine.SceneManagement;
using UnityEngine;

public class AdditiveSceneLoader
{
    public string _sceneName;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public async UniTask LoadScene()
    {
        Logger.Log($"[{nameof(AdditiveSceneLoader)}] {_sceneName} 로드 시작(Load Start)");

        await SceneManager.LoadSceneAsync(_sceneName, LoadSceneMode.Additive);
        // Waits one more frame after the load before logging completion.
        await UniTask.Yield();

        Logger.Log($"[{nameof(AdditiveSceneLoader)}] {_sceneName} 로드 완료");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public async UniTask UnloadScene()
    {
        // Covers a call made while loading is still under way; if the scene never loads, this
        // never completes.
        await UniTask.WaitUntil(() => SceneManager.GetSceneByName(_sceneName).isLoaded);

        Scene sceneToUnload = SceneManager.GetSceneByName(_sceneName);

        var rootGameObjects = sceneToUnload.GetRootGameObjects();
        foreach (var rootGameObject in rootGameObjects) rootGameObject.SetActive(false);

        Logger.Log($"[{nameof(AdditiveSceneLoader)}] {_sceneName} 언로드 시작(Unload Start)");

        await SceneManager.UnloadSceneAsync(_sceneName, UnloadSceneOptions.None);

        Logger.Log($"[{nameof(AdditiveSceneLoader)}] {_sceneName} 언로드 완료");
    }

    [MethodImpl(MethodImplOptions.NoInlining)] public bool IsNotRootGameObject(GameObject gameObject) => gameObject.scene != SceneManager.GetSceneByName(_sceneName);
    /// <summary>
    /// is null tests only the C# reference, not Unity's destroyed-object equality.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public bool IsNull(GameObject gameObject) => gameObject is null;
}
