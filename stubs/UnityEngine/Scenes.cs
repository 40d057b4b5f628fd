// Stand-in for UnityEngine.SceneManagement: scenes are built in code by the host's SceneBuilder hook.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        bool _allow = true;
        internal Action OnAllowed;
        public bool isDone { get; private set; }
        public float progress { get; internal set; }
        public int priority { get; set; }
        public bool allowSceneActivation { get => _allow; set { _allow = value; if (value) OnAllowed?.Invoke(); } }
        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value(this); else _completed += value; }
            remove => _completed -= value;
        }
        Action<AsyncOperation> _completed;
        internal void Finish()
        {
            if (isDone) return;
            isDone = true; progress = 1f;
            var c = _completed; _completed = null;
            if (c != null) foreach (Action<AsyncOperation> h in c.GetInvocationList()) MonoBehaviour.Safe(() => h(this), null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public enum UnloadSceneOptions { None, UnloadAllEmbeddedSceneObjects }
    public enum LocalPhysicsMode { None }
    public struct LoadSceneParameters
    {
        public LoadSceneMode loadSceneMode; public LocalPhysicsMode localPhysicsMode;
        public LoadSceneParameters(LoadSceneMode mode) { loadSceneMode = mode; localPhysicsMode = LocalPhysicsMode.None; }
    }

    public struct Scene : IEquatable<Scene>
    {
        readonly int _handle;
        internal Scene(int handle) { _handle = handle; }
        internal SceneManager.Data D => SceneManager.s_scenes.TryGetValue(_handle, out var d) ? d : null;
        public int handle => _handle;
        public string name => D?.Name;
        /// <summary>
        /// The path is always built under Assets/Scenes from the name, unlike Unity, which gives
        /// the scene asset's real path.
        /// </summary>
        public string path => D == null ? null : "Assets/Scenes/" + D.Name + ".unity";
        public int buildIndex => D == null ? -1 : SceneManager.BuildScenes.IndexOf(D.Name);
        public bool isLoaded => D?.Loaded ?? false;
        public bool isDirty => false;
        public int rootCount => GetRootGameObjects().Length;
        public bool IsValid() => D != null;
        public GameObject[] GetRootGameObjects()
        {
            var h = _handle;
            return GameObject.s_all.Where(g => g._sceneHandle == h && g.transform._parent == null && !g._destroyed).ToArray();
        }
        public void GetRootGameObjects(List<GameObject> roots) { roots.Clear(); roots.AddRange(GetRootGameObjects()); }
        public static bool operator ==(Scene a, Scene b) => a._handle == b._handle;
        public static bool operator !=(Scene a, Scene b) => a._handle != b._handle;
        public bool Equals(Scene o) => _handle == o._handle;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => _handle;
    }

    public static class SceneManager
    {
        internal sealed class Data { public string Name; public bool Loaded; }
        internal static readonly Dictionary<int, Data> s_scenes = new();
        internal const int AssetHandle = -1, DontDestroyHandle = 1 << 30;
        static int s_nextHandle = 2, s_active = 1, s_building;
        static readonly List<Action> s_pending = new();

        // Host side: builds the objects of the named scene (new GameObjects go into that scene while it runs).
        public static Action<string> SceneBuilder;
        // Host side: scene names in build order (buildIndex).
        public static List<string> BuildScenes = new();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        static SceneManager()
        {
            Init();
            FrameLoop.Ticked += RunPending;
            FrameLoop.ResetHooks += Init;
        }
        static void Init()
        {
            s_scenes.Clear(); s_pending.Clear();
            s_scenes[1] = new Data { Name = "Untitled", Loaded = true };
            s_scenes[DontDestroyHandle] = new Data { Name = "DontDestroyOnLoad", Loaded = true };
            s_active = 1; s_building = 0; s_loading = 0;
        }
        internal static int TargetHandle => s_building != 0 ? s_building : s_active;
        internal static bool IsBuilding(int handle) => s_building != 0 && handle == s_building;
        internal static int PushBuilding(int handle) { var prev = s_building; s_building = handle; return prev; }
        internal static void PopBuilding(int prev) => s_building = prev;

        static void RunPending()
        {
            var list = s_pending.ToArray(); s_pending.Clear();
            foreach (var a in list) MonoBehaviour.Safe(a, null);
        }

        public static int sceneCount => s_scenes.Count(p => p.Value.Loaded && p.Key != DontDestroyHandle);
        public static int sceneCountInBuildSettings => BuildScenes.Count;
        public static Scene GetActiveScene() => new(s_active);
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            var old = GetActiveScene(); s_active = scene.handle;
            if (old != scene) activeSceneChanged?.Invoke(old, scene);
            return true;
        }
        public static Scene GetSceneByName(string name) => new(s_scenes.Where(p => p.Value.Loaded && p.Key != DontDestroyHandle && (p.Value.Name == name || "Assets/Scenes/" + p.Value.Name + ".unity" == name)).Select(p => p.Key).FirstOrDefault());
        public static Scene GetSceneByBuildIndex(int i) => i >= 0 && i < BuildScenes.Count ? GetSceneByName(BuildScenes[i]) : default;
        public static Scene GetSceneAt(int index) => new(s_scenes.Where(p => p.Value.Loaded && p.Key != DontDestroyHandle).Select(p => p.Key).ElementAt(index));
        static string NameOf(int buildIndex) => buildIndex >= 0 && buildIndex < BuildScenes.Count ? BuildScenes[buildIndex] : throw new ArgumentException("Scene with build index " + buildIndex + " is not in the build settings");

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(NameOf(sceneBuildIndex), LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => LoadScene(NameOf(sceneBuildIndex), mode);
        /// <summary>
        /// Returns default rather than the scene being loaded, unlike Unity.
        /// </summary>
        public static Scene LoadScene(string sceneName, LoadSceneParameters p) { LoadScene(sceneName, p.loadSceneMode); return default; }
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (FrameLoop.InTick || s_loading > 0) s_pending.Add(() => Load(sceneName, mode));
            else Load(sceneName, mode);
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(NameOf(sceneBuildIndex), mode);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneParameters p) => LoadSceneAsync(sceneName, p.loadSceneMode);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            void Step()
            {
                if (!op.allowSceneActivation) { op.progress = 0.9f; op.OnAllowed = () => s_pending.Add(Step); return; }
                Load(sceneName, mode);
                op.Finish();
            }
            s_pending.Add(Step);
            return op;
        }

        static int s_loading;
        static void Load(string name, LoadSceneMode mode)
        {
            s_loading++;
            try { LoadNow(name, mode); } finally { s_loading--; }
        }
        static void LoadNow(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var h in s_scenes.Where(p => p.Value.Loaded && p.Key != DontDestroyHandle).Select(p => p.Key).ToList()) Unload(h);
            int handle = s_nextHandle++;
            s_scenes[handle] = new Data { Name = name };
            int prevBuilding = s_building;
            s_building = handle;
            try { SceneBuilder?.Invoke(name); }
            catch (Exception ex) { Debug.LogException(ex); }
            finally { s_building = prevBuilding; }
            s_scenes[handle].Loaded = true;
            var scene = new Scene(handle);
            if (mode == LoadSceneMode.Single || !new Scene(s_active).isLoaded) { SetActiveScene(scene); Time.LevelLoadTime = Time.time; }
            foreach (var root in scene.GetRootGameObjects()) if (root.activeSelf) GameObject.Activate(root, true);
            sceneLoaded?.Invoke(scene, mode);
        }

        static void Unload(int handle)
        {
            if (!s_scenes.TryGetValue(handle, out var d) || !d.Loaded) return;
            var scene = new Scene(handle);
            foreach (var root in scene.GetRootGameObjects()) Object.DestroyImmediate(root);
            d.Loaded = false;
            s_scenes.Remove(handle);
            if (s_active == handle)
            {
                var next = s_scenes.Where(p => p.Value.Loaded && p.Key != DontDestroyHandle).Select(p => p.Key).FirstOrDefault();
                s_active = next;
            }
            sceneUnloaded?.Invoke(scene);
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName), UnloadSceneOptions.None);
        public static AsyncOperation UnloadSceneAsync(string sceneName, UnloadSceneOptions options) => UnloadSceneAsync(GetSceneByName(sceneName), options);
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex), UnloadSceneOptions.None);
        public static AsyncOperation UnloadSceneAsync(Scene scene) => UnloadSceneAsync(scene, UnloadSceneOptions.None);
        /// <summary>
        /// The options argument is ignored here. The only loaded scene is unloaded too, which Unity
        /// refuses.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(Scene scene, UnloadSceneOptions options)
        {
            if (!scene.IsValid()) return null;
            var op = new AsyncOperation();
            int h = scene.handle;
            s_pending.Add(() => { Unload(h); op.Finish(); });
            return op;
        }
        /// <summary>
        /// A child object or an unloaded scene is skipped silently here, unlike Unity, which
        /// reports an error.
        /// </summary>
        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            if (go.transform._parent == null && scene.isLoaded) go.SetSceneRecursive(scene.handle);
        }
    }
}
