/*
 * Loads a scene by name in Single mode, which unloads the scenes already open, after waiting one
 * frame, logging the start and end.
 */
using Logger = Util.Logger;
using Cysharp.Threading.Tasks;
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Runtime.CompilerServices;

public class SceneLoader
{
    public string _sceneName;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public async UniTask LoadScene()
    {
        Logger.Log($"[{nameof(SceneLoader)}] {_sceneName} 로드 시작(Load Start)");

        await UniTask.Yield();
        await SceneManager.LoadSceneAsync(_sceneName, LoadSceneMode.Single);

        Logger.Log($"[{nameof(SceneLoader)}] {_sceneName} 로드 완료");
    }
}
