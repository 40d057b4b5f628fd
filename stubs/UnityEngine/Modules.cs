// Stand-in for small Unity modules the game imports (AI, Playables, Video, UIElements, Addressables): only what is referenced.
using System.Threading.Tasks;

namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour { }
}

namespace UnityEngine.Playables
{
    public sealed class PlayableDirector : Behaviour { }
}

namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour { }
}

namespace UnityEngine.UIElements
{
    public class VisualElement { }
}

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public struct AsyncOperationHandle<T>
    {
        public T Result { get; internal set; }
        public bool IsDone => true;
        public T WaitForCompletion() => Result;
        public Task<T> Task => System.Threading.Tasks.Task.FromResult(Result);
    }
}

namespace UnityEngine.AddressableAssets
{
    using UnityEngine.ResourceManagement.AsyncOperations;
    // Addressable keys resolve through the Resources registry (Resources.Register), else a blank placeholder.
    public static class Addressables
    {
        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key) => new() { Result = (T)(object)Resources.Load(key?.ToString() ?? "", typeof(T)) };
        public static void Release<T>(T obj) { }
    }
}

namespace UnityEngine
{
    // IMGUI event: headless, there is no current GUI event.
    public sealed class Event
    {
        public static Event current => null;
        public KeyCode keyCode { get; set; }
        public Vector2 mousePosition { get; set; }
        public void Use() { }
    }
    public abstract class GridBrushBase : ScriptableObject { }
}
