// Stand-in for UnityEngine platform services (Application, PlayerPrefs, Resources, Screen, QualitySettings, Cursor): headless.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Imitate Unity's platform classes for a headless run: Application keeps quit and focus state
    /// and events and passes them on to FrameLoop, PlayerPrefs keeps its values in a JSON file
    /// under persistentDataPath, Resources serves registered assets or files under Root, and
    /// Screen, QualitySettings and Cursor hold their settings in static properties.
    /// </summary>
    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian = 18, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }
    public enum CursorLockMode { None, Locked, Confined }

    public static class Application
    {
        static string s_dataPath;
        public static string persistentDataPath
        {
            get
            {
                // Unlike Unity, where this folder stays the same across runs, the default here is
                // a temp folder named by process id. Saved prefs therefore do not carry over
                // between runs unless SetDataPath is called.
                if (s_dataPath == null) SetDataPath(Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId));
                return s_dataPath;
            }
        }
        public static void SetDataPath(string path) { Directory.CreateDirectory(path); s_dataPath = path; PlayerPrefs.Reload(); }
        public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string dataPath { get; set; } = AppContext.BaseDirectory;
        public static string temporaryCachePath => Path.GetTempPath();
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isBatchMode => true;
        public static bool isFocused { get; set; } = true;
        public static bool isMobilePlatform => false;
        public static bool runInBackground { get; set; }
        public static string version { get; set; } = "1.0.0";
        public static string productName { get; set; } = "Obmelia";
        public static string companyName { get; set; } = "";
        public static string identifier { get; set; } = "";
        public static string unityVersion => "2022.3.0f1";
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.NotReachable;
        public static int targetFrameRate { get; set; } = -1;
        public static bool IsQuitRequested { get; private set; }
        public static event Action quitting;
        public static event Func<bool> wantsToQuit;
        public static event Action<bool> focusChanged;
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string text, LogType type) => logMessageReceived?.Invoke(text, "", type);

        public static void Quit() => Quit(0);
        public static void Quit(int exitCode)
        {
            if (IsQuitRequested) return;
            if (wantsToQuit != null && wantsToQuit.GetInvocationList().Cast<Func<bool>>().Any(f => !f())) return;
            IsQuitRequested = true;
            FrameLoop.SendQuit();
            quitting?.Invoke();
            PlayerPrefs.Save();
        }
        public static void SetFocus(bool focus) { isFocused = focus; focusChanged?.Invoke(focus); FrameLoop.SendFocus(focus); }
        internal static void ResetQuit() => IsQuitRequested = false;
        static Application() { FrameLoop.ResetHooks += ResetQuit; }
    }

    public static class PlayerPrefs
    {
        sealed class Store { public Dictionary<string, int> Ints = new(); public Dictionary<string, float> Floats = new(); public Dictionary<string, string> Strings = new(); }
        static Store s_store;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");
        static Store S
        {
            get
            {
                if (s_store != null) return s_store;
                var f = FilePath;
                s_store = File.Exists(f) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(f)) ?? new Store() : new Store();
                return s_store;
            }
        }
        internal static void Reload() => s_store = null;
        static void Remove(string key) { S.Ints.Remove(key); S.Floats.Remove(key); S.Strings.Remove(key); }
        /// <summary>
        /// Each setter rewrites the whole JSON file at once, unlike Unity, which writes PlayerPrefs
        /// to disk only on Save or on quit.
        /// </summary>
        public static void SetInt(string key, int value) { Remove(key); S.Ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); S.Floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); S.Strings[key] = value; Save(); }
        public static int GetInt(string key, int defaultValue = 0) => S.Ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => S.Floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => S.Strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static bool HasKey(string key) => S.Ints.ContainsKey(key) || S.Floats.ContainsKey(key) || S.Strings.ContainsKey(key);
        public static void DeleteKey(string key) { Remove(key); Save(); }
        public static void DeleteAll() { s_store = new Store(); Save(); }
        public static void Save()
        {
            if (s_store == null) return;
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(s_store, Formatting.Indented));
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, List<Object>> s_registry = new();
        static readonly Dictionary<(string, Type), Object> s_placeholders = new();
        // Folder whose files stand for Resources/ text assets (host/tests may set it).
        public static string Root { get; set; }

        static string Norm(string path) => path.Replace('\\', '/').Trim('/');
        public static void Register(string path, Object asset)
        {
            var p = Norm(path);
            if (!s_registry.TryGetValue(p, out var l)) s_registry[p] = l = new List<Object>();
            if (asset.name == null) asset.name = Path.GetFileName(p);
            l.Add(asset);
        }
        public static void Clear() { s_registry.Clear(); s_placeholders.Clear(); }

        // A prefab asset: not in any scene, never awakened; Instantiate it to get live copies.
        public static GameObject CreatePrefab(string name, Action<GameObject> build = null, params Type[] components)
        {
            int prev = SceneManager.PushBuilding(SceneManager.AssetHandle);
            try
            {
                var go = new GameObject(name, components);
                build?.Invoke(go);
                return go;
            }
            finally { SceneManager.PopBuilding(prev); }
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            var p = Norm(path);
            if (s_registry.TryGetValue(p, out var l))
            {
                var hit = l.FirstOrDefault(o => o && Matches(o, type));
                if (hit != null) return hit is GameObject g && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : hit;
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                var file = FindFile(p);
                if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(p) };
            }
            // A path that matches nothing gives a named placeholder of the asked type, cached per
            // path and type, where Unity's Resources.Load returns null.
            if (s_placeholders.TryGetValue((p, type), out var ph) && ph) return ph;
            return s_placeholders[(p, type)] = Placeholder(Path.GetFileName(p), type);
        }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var r = new ResourceRequest { asset = Load(path, type) };
            FrameLoop.NextFrame(r.Finish);
            return r;
        }
        static bool Matches(Object o, Type type) => type.IsInstanceOfType(o) || o is GameObject g && typeof(Component).IsAssignableFrom(type) && g.GetComponent(type) != null;
        static string FindFile(string p)
        {
            if (Root == null || !Directory.Exists(Root)) return null;
            var full = Path.Combine(Root, p);
            if (File.Exists(full)) return full;
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f).FirstOrDefault();
        }
        static Object Placeholder(string name, Type type)
        {
            if (type == typeof(Object) || type == typeof(TextAsset)) return new TextAsset("") { name = name };
            if (type == typeof(GameObject)) return CreatePrefab(name);
            if (typeof(Component).IsAssignableFrom(type)) return CreatePrefab(name, g => g.AddComponent(type)).GetComponent(type);
            if (typeof(ScriptableObject).IsAssignableFrom(type)) { var so = ScriptableObject.CreateInstance(type); so.name = name; return so; }
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(1, 1) { name = name };
            if (type == typeof(Material)) return new Material((Shader)null) { name = name };
            if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static Object[] LoadAll(string path, Type type)
        {
            var p = Norm(path);
            var list = s_registry.Where(kv => p.Length == 0 || kv.Key == p || kv.Key.StartsWith(p + "/")).OrderBy(kv => kv.Key, StringComparer.Ordinal)
                .SelectMany(kv => kv.Value).Where(o => o && Matches(o, type))
                .Select(o => o is GameObject g && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : o).ToList();
            if ((type == typeof(TextAsset) || type == typeof(Object)) && Root != null && Directory.Exists(Path.Combine(Root, p)))
                foreach (var f in Directory.GetFiles(Path.Combine(Root, p)).OrderBy(f => f, StringComparer.Ordinal))
                    list.Add(new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileNameWithoutExtension(f) });
            return list.ToArray();
        }
        /// <summary>
        /// Empty body: nothing is freed, while Unity unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); FrameLoop.NextFrame(op.Finish); return op; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public struct Resolution
    {
        public int width, height;
        public RefreshRate refreshRateRatio;
        public int refreshRate => (int)refreshRateRatio.value;
        public override string ToString() => $"{width} x {height} @ {refreshRate}Hz";
    }
    public struct RefreshRate { public uint numerator, denominator; public double value => denominator == 0 ? 0 : (double)numerator / denominator; }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static float dpi => 96f;
        public static bool fullScreen { get => fullScreenMode != FullScreenMode.Windowed; set => fullScreenMode = value ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed; }
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
        public static int sleepTimeout { get; set; }
        static Resolution R(int w, int h) => new() { width = w, height = h, refreshRateRatio = new RefreshRate { numerator = 60, denominator = 1 } };
        public static Resolution currentResolution => R(width, height);
        public static Resolution[] resolutions => new[] { R(1280, 720), R(1600, 900), R(1920, 1080), R(2560, 1440) };
        public static Rect safeArea => new(0, 0, width, height);
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
        public static void SetResolution(int w, int h, FullScreenMode mode) { width = w; height = h; fullScreenMode = mode; }
        /// <summary>
        /// The refresh rate is ignored here, while Unity applies it.
        /// </summary>
        public static void SetResolution(int w, int h, FullScreenMode mode, RefreshRate rate) => SetResolution(w, h, mode);
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
        public static string[] names { get; } = { "Low", "Medium", "High" };
        static int s_level = 2;
        public static int GetQualityLevel() => s_level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => s_level = Math.Clamp(index, 0, names.Length - 1);
        public static int antiAliasing { get; set; }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
        public static Texture2D CurrentTexture { get; private set; }
        /// <summary>
        /// Only the texture is kept: hotspot and mode are ignored and nothing is drawn, unlike
        /// Unity, which changes the shown cursor.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) => CurrentTexture = texture;
    }
    public enum CursorMode { Auto, ForceSoftware }
}
