// Stand-in for UnityEngine (object model): Object, GameObject, Component, Instantiate/Destroy; headless, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum FindObjectsInactive { Exclude, Include }
    public enum FindObjectsSortMode { None, InstanceID }
    /// <summary>
    /// Holds only four of Unity's values. Unity's enum also has HideInInspector, DontSaveInEditor,
    /// NotEditable, DontSaveInBuild and DontUnloadUnusedAsset, which DontSave and HideAndDontSave
    /// combine.
    /// </summary>
    public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        static int s_nextId;
        [NonSerialized] int _id = ++s_nextId;
        [NonSerialized] internal bool _destroyed, _destroyPending;
        [NonSerialized] string _name;
        [NonSerialized] public HideFlags hideFlags;

        public virtual string name { get => _name; set => _name = value; }
        public int GetInstanceID() => _id;
        public override string ToString() => $"{name} ({GetType().Name})";
        public override int GetHashCode() => _id;
        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsNull(this);

        static bool IsNull(Object o) => o is null || o._destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        internal Object CloneShallow() { var c = (Object)MemberwiseClone(); c._id = ++s_nextId; c._destroyed = c._destroyPending = false; return c; }

        #region Instantiate
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null);
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object => (T)Clone(original, parent, instantiateInWorldSpace, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, false, (position, rotation));
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, false, (position, rotation));
        public static Object Instantiate(Object original) => Clone(original, null, false, null);
        public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false, null);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Clone(original, parent, instantiateInWorldSpace, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, null, false, (position, rotation));

        static Object Clone(Object original, Transform parent, bool worldStays, (Vector3 p, Quaternion r)? at)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var c = original.CloneShallow();
                if (c is ScriptableObject) CloneCopier.CopyFields(original, c, new Dictionary<Object, Object>());
                c.name = original.name + "(Clone)";
                return c;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = CloneTree(srcGo, map);
            copy.name = srcGo.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Value is Component comp && !(comp is Transform)) CloneCopier.CopyFields((Component)pair.Key, comp, map);
            copy.SetSceneRecursive(parent != null ? parent.gameObject._sceneHandle : SceneManager.TargetHandle);
            var t = copy.transform; var st = srcGo.transform;
            // Without a parent (or in world space) the copy starts where the original is in the world.
            if (st._parent != null && (parent == null || worldStays)) { t.localPosition = st.position; t.localRotation = st.rotation; t.localScale = st.lossyScale; }
            if (parent != null) t.SetParent(parent, worldStays);
            if (at != null) { t.position = at.Value.p; t.rotation = at.Value.r; }
            foreach (var mb in map.Values.OfType<MonoBehaviour>()) MonoBehaviour.Register(mb);
            if (copy.activeInHierarchy) GameObject.Activate(copy, true);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = (GameObject)src.CloneShallow();
            map[src] = go;
            go._sceneHandle = SceneManager.AssetHandle;
            go._components = new List<Component>();
            foreach (var c in src._components)
            {
                var cc = (Component)c.CloneShallow();
                cc.ResetForClone(go);
                go._components.Add(cc);
                map[c] = cc;
            }
            var st = src.transform; var t = go.transform;
            t._children = new List<Transform>(); t._parent = null;
            foreach (var ch in st._children)
            {
                var cgo = CloneTree(ch.gameObject, map);
                cgo.transform._parent = t;
                t._children.Add(cgo.transform);
            }
            return go;
        }
        #endregion

        #region Destroy
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj) || obj._destroyPending) return;
            if (t <= 0) obj._destroyPending = true;
            FrameLoop.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
        /// <summary>
        /// allowDestroyingAssets is ignored, so any object is destroyed the same way. Unity refuses
        /// to destroy an asset unless this flag is true and logs an error.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            switch (obj)
            {
                case GameObject go: GameObject.DestroyTree(go); break;
                case Transform tr: Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead: " + tr.name); break;
                case Component c: c.gameObject.RemoveComponent(c); break;
                default: obj._destroyed = true; break;
            }
        }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            var root = go.transform.root.gameObject;
            bool building = SceneManager.IsBuilding(root._sceneHandle);
            root.SetSceneRecursive(SceneManager.DontDestroyHandle);
            if (building && root.activeInHierarchy) GameObject.Activate(root, true);
        }
        #endregion

        #region Find
        static IEnumerable<T> All<T>(bool includeInactive) where T : class
        {
            foreach (var go in GameObject.s_all.ToArray())
            {
                if (go._destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
                if (go is T self) yield return self;
                foreach (var c in go._components.ToArray())
                    if (c is T t && !c._destroyed) yield return t;
            }
        }
        public static T FindObjectOfType<T>() where T : Object => All<T>(false).FirstOrDefault();
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => All<T>(includeInactive).FirstOrDefault();
        public static T FindFirstObjectByType<T>() where T : Object => All<T>(false).FirstOrDefault();
        public static T FindAnyObjectByType<T>() where T : Object => All<T>(false).FirstOrDefault();
        public static T FindAnyObjectByType<T>(FindObjectsInactive inactive) where T : Object => All<T>(inactive == FindObjectsInactive.Include).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => All<T>(false).ToArray();
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object => All<T>(includeInactive).ToArray();
        /// <summary>
        /// sortMode is ignored in both overloads. Results come in GameObject registration order,
        /// with each object's components in component order, while Unity sorts by instance ID when
        /// asked for InstanceID.
        /// </summary>
        public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode) where T : Object => All<T>(false).ToArray();
        public static T[] FindObjectsByType<T>(FindObjectsInactive inactive, FindObjectsSortMode sortMode) where T : Object => All<T>(inactive == FindObjectsInactive.Include).ToArray();
        /// <summary>
        /// Only components are searched, so passing typeof(GameObject) always yields null here,
        /// unlike Unity, which returns a GameObject.
        /// </summary>
        public static Object FindObjectOfType(Type type) => All<Component>(false).FirstOrDefault(type.IsInstanceOfType);
        #endregion
    }

    // Field copy for Instantiate: engine (stand-in) fields are copied whole, game fields only when Unity would serialize them.
    static class CloneCopier
    {
        static readonly Dictionary<Type, FieldInfo[]> s_fields = new();
        static readonly Assembly s_engine = typeof(Object).Assembly;

        static FieldInfo[] Fields(Type type)
        {
            if (s_fields.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly && t.Assembly != s_engine) continue;
                    if (t.Assembly != s_engine)
                    {
                        bool byRef = f.IsDefined(typeof(SerializeReference));
                        bool ser = byRef || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType);
                        if (!ser) continue;
                    }
                    list.Add(f);
                }
            return s_fields[type] = list.ToArray();
        }

        // Unity serializes primitives, enums, strings, engine objects and structs, [Serializable] types, and arrays/lists of them.
        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.Assembly == s_engine && t.IsValueType) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
        }

        public static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            var fresh = RuntimeHelpers.GetUninitializedObject(src.GetType());
            var ctor = src.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            // Unity builds a fresh instance (initializers run) then writes the serialized data.
            if (ctor != null)
            {
                try { ctor.Invoke(fresh, null); } catch { fresh = null; }
            }
            var all = AllFields(src.GetType());
            var keep = new HashSet<FieldInfo>(Fields(src.GetType()));
            foreach (var f in all)
            {
                if (f.DeclaringType.Assembly == s_engine && f.IsDefined(typeof(NonSerializedAttribute))) continue;
                if (keep.Contains(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
                else if (fresh != null) f.SetValue(dst, f.GetValue(fresh));
            }
        }

        static readonly Dictionary<Type, FieldInfo[]> s_all = new();
        static FieldInfo[] AllFields(Type type)
        {
            if (s_all.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return s_all[type] = list.ToArray();
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // Past eight levels of nesting the value is returned as is, so deeper objects are
            // shared between the original and the clone; Unity's serializer instead limits nesting
            // to ten levels.
            if (v == null || depth > 8) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var type = v.GetType();
            if (type.IsPrimitive || type.IsEnum || v is string || v is Delegate || v is Type) return v;
            // A UnityEvent comes back as a new empty instance, so its persistent listeners are
            // lost, unlike Unity, which serializes them and gives the clone the same persistent
            // listeners.
            if (v is Events.UnityEventBase) return Activator.CreateInstance(type);
            if (v is Array arr)
            {
                var na = Array.CreateInstance(type.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var src = (IList)v; var nl = (IList)Activator.CreateInstance(type, src.Count);
                foreach (var e in src) nl.Add(CopyValue(e, map, depth + 1));
                return nl;
            }
            if (v is IDictionary d && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var nd = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry e in d) nd[e.Key] = CopyValue(e.Value, map, depth + 1);
                return nd;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsValueType || type.IsValueType && !type.IsPrimitive && type.Assembly != typeof(object).Assembly && type.Assembly != s_engine)
            {
                var fields = AllFields(type);
                if (fields.Length == 0) return v;
                var copy = RuntimeHelpers.GetUninitializedObject(type);
                foreach (var f in fields) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
                return copy;
            }
            return v;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_all = new();
        [NonSerialized] internal List<Component> _components = new();
        [NonSerialized] internal int _sceneHandle;
        [NonSerialized] bool _activeSelf = true, _dying;
        [NonSerialized] public string tag = "Untagged";
        [NonSerialized] public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            _sceneHandle = SceneManager.TargetHandle;
            bool rect = components != null && components.Contains(typeof(RectTransform));
            var t = rect ? new RectTransform() : new Transform();
            t._gameObject = this;
            _components.Add(t);
            if (_sceneHandle != SceneManager.AssetHandle) s_all.Add(this);
            if (components != null)
                foreach (var c in components) if (c != typeof(RectTransform) && c != typeof(Transform)) AddComponent(c);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)_components[0];
        public Scene scene => new Scene(_sceneHandle);
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => !_destroyed && !_dying && _activeSelf && _sceneHandle != SceneManager.AssetHandle && (transform._parent == null || transform._parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Compares the strings only; Unity reports an error when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public bool CompareTag(string t) => tag == t;

        internal void SetSceneRecursive(int handle)
        {
            const int asset = SceneManager.AssetHandle;
            if (_sceneHandle == asset && handle != asset && !_destroyed) s_all.Add(this);
            else if (_sceneHandle != asset && handle == asset) s_all.RemoveRef(this);
            _sceneHandle = handle;
            foreach (var c in transform._children) c.gameObject.SetSceneRecursive(handle);
        }

        public void SetActive(bool value)
        {
            if (_destroyed || value == _activeSelf) return;
            bool parentActive = transform._parent == null || transform._parent.gameObject.activeInHierarchy;
            _activeSelf = value;
            if (parentActive) Activate(this, value);
        }

        // Runs Awake/OnEnable (or OnDisable) down a subtree whose active-in-hierarchy state just changed.
        internal static void Activate(GameObject go, bool on)
        {
            if (go._destroyed || on && SceneManager.IsBuilding(go._sceneHandle)) return;
            foreach (var c in go._components.ToArray())
            {
                if (go.activeInHierarchy != on) return;
                if (c is Behaviour b && !c._destroyed) { if (on) b.OnActivated(); else b.OnDeactivated(); }
            }
            foreach (var ch in go.transform._children.ToArray())
                if (ch.gameObject._activeSelf && ch._parent == go.transform) Activate(ch.gameObject, on);
        }

        #region Components
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            if (type == typeof(RectTransform))
            {
                if (transform is RectTransform r) return r;
                var old = transform; var rt = new RectTransform();
                rt._gameObject = this; rt.CopyFrom(old);
                _components[0] = rt; old._destroyed = true;
                return rt;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (rt != null && GetComponent(rt) == null && !rt.IsAbstract && rt != type) AddComponent(rt);
            var c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = this;
            _components.Add(c);
            if (c is MonoBehaviour mb) MonoBehaviour.Register(mb);
            if (c is Behaviour b && activeInHierarchy && !SceneManager.IsBuilding(_sceneHandle)) b.OnActivated();
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            if (c._destroyed) return;
            if (c is Behaviour b && activeInHierarchy) b.OnDeactivated();
            if (c is MonoBehaviour mb) mb.RunDestroy();
            c._destroyed = true;
            _components.RemoveRef(c);
        }

        internal static void DestroyTree(GameObject go)
        {
            if (go._destroyed) return;
            if (go.activeInHierarchy) { go._dying = true; Activate(go, false); }
            MarkDestroyed(go);
            go.transform._parent?._children.RemoveRef(go.transform);
        }
        static void MarkDestroyed(GameObject go)
        {
            foreach (var ch in go.transform._children.ToArray()) MarkDestroyed(ch.gameObject);
            foreach (var c in go._components.ToArray())
                if (c is MonoBehaviour mb && !mb._destroyed) mb.RunDestroy();
            foreach (var c in go._components) c._destroyed = true;
            go._destroyed = true;
            s_all.RemoveRef(go);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in _components) if (type.IsInstanceOfType(c) && !c._destroyed) return c;
            return null;
        }
        public Component GetComponent(string type) => _components.FirstOrDefault(c => c.GetType().Name == type);
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public bool TryGetComponent(Type type, out Component component) { component = GetComponent(type); return component != null; }
        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(_components.OfType<T>()); }
        public Component[] GetComponents(Type type) => _components.Where(type.IsInstanceOfType).ToArray();

        IEnumerable<GameObject> Descendants(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var ch in transform._children.ToArray())
                foreach (var d in ch.gameObject.Descendants(includeInactive)) yield return d;
        }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        // as Unity: the object it is called on is searched even when inactive, its children only when active (or includeInactive)
        public Component GetComponentInChildren(Type type, bool includeInactive = false) =>
            GetComponent(type) ?? Descendants(includeInactive).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Descendants(includeInactive).SelectMany(g => g._components.OfType<T>()).ToArray();
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => Descendants(includeInactive).SelectMany(g => g._components.Where(type.IsInstanceOfType)).ToArray();
        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) => (T)(object)GetComponentInParent(typeof(T), includeInactive);
        public Component GetComponentInParent(Type type, bool includeInactive = false)
        {
            for (var t = transform; t != null; t = t._parent)
                if (includeInactive || t.gameObject.activeInHierarchy) { var c = t.gameObject.GetComponent(type); if (c != null) return c; }
            return null;
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (var t = transform; t != null; t = t._parent)
                if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject._components.OfType<T>());
            return list.ToArray();
        }
        #endregion

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/').Split('/', 2);
                foreach (var go in s_all.ToArray())
                    if (go.transform._parent == null && go.name == parts[0] && go.activeInHierarchy)
                    {
                        var t = go.transform.Find(parts[1]);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return s_all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        /// <summary>
        /// Any string is accepted and an unknown tag gives null, unlike Unity, which throws a
        /// UnityException when the tag is not defined.
        /// </summary>
        public static GameObject FindWithTag(string tag) => s_all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => s_all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    static class ListExtensions
    {
        // Removal by reference: Unity's == treats every destroyed object as equal.
        public static void RemoveRef<T>(this List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0) list.RemoveAt(i);
        }
    }


    public class Component : Object
    {
        [NonSerialized] internal GameObject _gameObject;
        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject?.transform;
        public override string name { get => _gameObject?.name; set { if (_gameObject != null) _gameObject.name = value; } }
        public string tag { get => _gameObject.tag; set => _gameObject.tag = value; }
        public bool CompareTag(string t) => _gameObject.tag == t;
        internal virtual void ResetForClone(GameObject owner) { _gameObject = owner; }

        public T GetComponent<T>() => _gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => _gameObject.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => _gameObject.TryGetComponent(out component);
        public bool TryGetComponent(Type type, out Component component) => _gameObject.TryGetComponent(type, out component);
        public T[] GetComponents<T>() => _gameObject.GetComponents<T>();
        public void GetComponents<T>(List<T> results) => _gameObject.GetComponents(results);
        public Component[] GetComponents(Type type) => _gameObject.GetComponents(type);
        public T GetComponentInChildren<T>() => _gameObject.GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => _gameObject.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type, bool includeInactive = false) => _gameObject.GetComponentInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>() => _gameObject.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => _gameObject.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => _gameObject.GetComponentsInChildren(includeInactive, results);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => _gameObject.GetComponentsInChildren(type, includeInactive);
        public T GetComponentInParent<T>() => _gameObject.GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) => _gameObject.GetComponentInParent<T>(includeInactive);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => _gameObject.GetComponentsInParent<T>(includeInactive);
    }
}
