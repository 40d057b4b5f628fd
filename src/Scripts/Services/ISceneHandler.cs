using Cysharp.Threading.Tasks;

namespace Obmelia
{
    // A scene's entry point: SceneChangerContainer calls it after the scene is built and before it goes away.
    public interface ISceneHandler
    {
        UniTask OnSceneLoad();
        UniTask OnSceneUnload();
    }
}
