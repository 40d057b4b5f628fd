// Stand-in for UnityEngine engine components (camera, canvas, renderers, animator, particles, audio, physics 2D): headless state holders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum SpriteDrawMode { Simple, Sliced, Tiled }
    public enum SpriteMaskInteraction { None, VisibleInsideMask, VisibleOutsideMask }
    public enum LightType { Spot, Directional, Point, Area }
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = Color.black;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.SolidColor;
        public Rect rect { get; set; } = new(0, 0, 1, 1);
        public Rect pixelRect => new(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        public int pixelWidth => (int)pixelRect.width;
        public int pixelHeight => (int)pixelRect.height;
        public float aspect { get => _aspect ?? pixelRect.width / pixelRect.height; set => _aspect = value; }
        float? _aspect;

        // Found once a frame, like Unity's cached Camera.main (looked up again when it is gone or disabled)
        public static Camera main
        {
            get
            {
                if (s_main && s_main.isActiveAndEnabled && s_mainFrame == Time.frameCount) return s_main;
                var all = Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToList();
                // Unity returns the first enabled camera tagged MainCamera, or null; this stub
                // also falls back to a camera named Main Camera or MainCamera, then to any enabled
                // camera.
                s_main = all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault(c => c.name == "Main Camera" || c.name == "MainCamera") ?? all.FirstOrDefault();
                s_mainFrame = Time.frameCount;
                return s_main;
            }
        }
        static Camera s_main;
        static int s_mainFrame = -1;
        /// <summary>
        /// Unity's Camera.current is the camera now rendering and null outside rendering; here it
        /// is always main.
        /// </summary>
        public static Camera current => main;
        public static Camera[] allCameras => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
        public static int allCamerasCount => allCameras.Length;

        // Orthographic 2D mapping: the screen centre is the camera position, half the pixel height spans orthographicSize.
        float UnitsPerPixel => orthographicSize * 2f / pixelRect.height;
        /// <summary>
        /// Camera rotation, orthographic and fieldOfView are ignored, so every camera maps as an
        /// unrotated orthographic one; Unity projects through the full camera matrix.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position; var r = pixelRect; float u = UnitsPerPixel;
            return new Vector3(c.x + (p.x - r.center.x) * u, c.y + (p.y - r.center.y) * u, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position; var r = pixelRect; float u = UnitsPerPixel;
            return new Vector3(r.center.x + (w.x - c.x) / u, r.center.y + (w.y - c.y) / u, w.z - c.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(ViewportToScreenPoint(v));
        public Vector3 WorldToViewportPoint(Vector3 w) => ScreenToViewportPoint(WorldToScreenPoint(w));
        public Vector3 ViewportToScreenPoint(Vector3 v) { var r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Vector3 ScreenToViewportPoint(Vector3 p) { var r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
        /// <summary>
        /// Empty: nothing is rendered, unlike Unity, which renders the camera once.
        /// </summary>
        public void Render() { }
    }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public bool overrideSorting { get; set; }
        public float planeDistance { get; set; } = 100f;
        public float scaleFactor { get; set; } = 1f;
        public float referencePixelsPerUnit { get; set; } = 100f;
        public bool pixelPerfect { get; set; }
        public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>(true) == null;
        public Canvas rootCanvas { get { Canvas c = this; for (var t = transform.parent; t != null; t = t.parent) { var p = t.GetComponent<Canvas>(); if (p != null) c = p; } return c; } }
        public Rect pixelRect => new(0, 0, Screen.width, Screen.height);
        public static event Action willRenderCanvases;
        public static void ForceUpdateCanvases() => willRenderCanvases?.Invoke();
    }

    public sealed class CanvasGroup : Behaviour
    {
        float _alpha = 1f;
        public float alpha { get => _alpha; set => _alpha = Mathf.Clamp01(value); }
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public class Renderer : Component
    {
        Material _shared, _instance;
        Material[] _sharedMaterials;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get => _shared; set { _shared = value; _instance = null; } }
        public Material material
        {
            get { if (_instance == null && _shared != null) { _instance = new Material(_shared) { name = _shared.name + " (Instance)" }; } return _instance ?? (_instance = _shared = new Material((Shader)null) { name = "Default-Material" }); }
            set { _shared = value; _instance = value; }
        }
        public Material[] sharedMaterials { get => _sharedMaterials ?? (_shared != null ? new[] { _shared } : Array.Empty<Material>()); set { _sharedMaterials = value; _shared = value?.FirstOrDefault(); _instance = null; } }
        /// <summary>
        /// Returns only the first material's instance; Unity returns instances of all the
        /// renderer's materials.
        /// </summary>
        public Material[] materials { get => new[] { material }; set => sharedMaterials = value; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        /// <summary>
        /// Only checks enabled and active; Unity's isVisible is true when some camera sees the
        /// renderer.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        /// <summary>
        /// A zero-size box at the transform position, where Unity's bounds enclose the rendered
        /// geometry; MeshRenderer keeps this.
        /// </summary>
        public virtual Bounds bounds => new(transform.position, Vector3.zero);
        public bool forceRenderingOff { get; set; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public SpriteDrawMode drawMode { get; set; }
        public SpriteMaskInteraction maskInteraction { get; set; }
        Vector2? _size;
        public Vector2 size
        {
            get => _size ?? (sprite != null ? new Vector2(sprite.rect.width / sprite.pixelsPerUnit, sprite.rect.height / sprite.pixelsPerUnit) : Vector2.zero);
            set => _size = value;
        }
        public override Bounds bounds { get { var s = Vector3.Scale(size, transform.lossyScale); return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), 0)); } }
    }
    public sealed class MeshRenderer : Renderer { }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] _points = Array.Empty<Vector3>();
        public int positionCount { get => _points.Length; set => Array.Resize(ref _points, Math.Max(0, value)); }
        public void SetPosition(int index, Vector3 p) => _points[index] = p;
        public Vector3 GetPosition(int index) => _points[index];
        public void SetPositions(Vector3[] positions) { int n = Math.Min(positions.Length, _points.Length); Array.Copy(positions, _points, n); }
        public int GetPositions(Vector3[] positions) { int n = Math.Min(positions.Length, _points.Length); Array.Copy(_points, positions, n); return n; }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float widthMultiplier { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public bool useWorldSpace { get; set; } = true;
        public bool loop { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal string _name; internal float _time, _length, _speed; internal bool _loop;
        public bool IsName(string name) => name == _name || name.EndsWith("." + _name, StringComparison.Ordinal);
        public float normalizedTime => _length <= 0 ? 1f : _time / _length;
        public float length => _length;
        public float speed => _speed;
        public float speedMultiplier => 1f;
        public bool loop => _loop;
        public int shortNameHash => Animator.StringToHash(_name ?? "");
        public int fullPathHash => Animator.StringToHash("Base Layer." + _name);
        public int nameHash => fullPathHash;
        public int tagHash => 0;
        /// <summary>
        /// Tags are not kept: IsTag is always false and tagHash 0, unlike Unity, which matches the
        /// state's tag.
        /// </summary>
        public bool IsTag(string tag) => false;
    }
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    // Keeps parameters and the state last played; a state's time advances with frame time (speed applied).
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, object> _params = new();
        readonly Dictionary<int, (string name, float start, float offset)> _layers = new();
        float _speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get => _speed; set { foreach (var k in _layers.Keys.ToList()) { var s = Info(k); _layers[k] = (s._name, Now, s._time); } _speed = value; } }
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public bool applyRootMotion { get; set; }
        public bool isInitialized => gameObject.activeInHierarchy;
        public bool hasBoundPlayables => runtimeAnimatorController != null;
        public int layerCount => Math.Max(1, _layers.Count);
        float Now => updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledTime : Time.time;

        static readonly Dictionary<int, string> s_hashNames = new();
        /// <summary>
        /// Uses .NET string hashing, so the numbers differ from Unity's; each hashed name is
        /// remembered so the hash overloads can find it again.
        /// </summary>
        public static int StringToHash(string name) { int h = name.GetHashCode(StringComparison.Ordinal); s_hashNames[h] = name; return h; }
        static string Name(int hash) => s_hashNames.TryGetValue(hash, out var n) ? n : hash.ToString();

        public void SetBool(string n, bool v) => _params[n] = v;
        public void SetBool(int id, bool v) => SetBool(Name(id), v);
        public bool GetBool(string n) => _params.TryGetValue(n, out var v) && v is bool b && b;
        public bool GetBool(int id) => GetBool(Name(id));
        public void SetFloat(string n, float v) => _params[n] = v;
        public void SetFloat(int id, float v) => SetFloat(Name(id), v);
        /// <summary>
        /// dampTime and deltaTime are ignored and the value is set at once; Unity moves toward it
        /// over the damping time.
        /// </summary>
        public void SetFloat(string n, float v, float dampTime, float deltaTime) => SetFloat(n, v);
        public float GetFloat(string n) => _params.TryGetValue(n, out var v) && v is float f ? f : 0f;
        public float GetFloat(int id) => GetFloat(Name(id));
        public void SetInteger(string n, int v) => _params[n] = v;
        public void SetInteger(int id, int v) => SetInteger(Name(id), v);
        public int GetInteger(string n) => _params.TryGetValue(n, out var v) && v is int i ? i : 0;
        public int GetInteger(int id) => GetInteger(Name(id));
        public void SetTrigger(string n) => _params[n] = "trigger";
        public void SetTrigger(int id) => SetTrigger(Name(id));
        public void ResetTrigger(string n) => _params.Remove(n);
        public void ResetTrigger(int id) => ResetTrigger(Name(id));
        public bool IsTriggerSet(string n) => _params.TryGetValue(n, out var v) && v is string;
        public bool IsParameterControlledByCurve(string n) => false;

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            int l = Math.Max(0, layer);
            float len = ClipLength(stateName);
            float offset = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime * len;
            _layers[l] = (stateName, Now, offset);
        }
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) => Play(Name(stateNameHash), layer, normalizedTime);
        /// <summary>
        /// The fade duration is ignored: the state switches at once and IsInTransition stays false,
        /// where Unity blends the two states.
        /// </summary>
        public void CrossFade(string stateName, float duration, int layer = -1, float normalizedTime = float.NegativeInfinity) => Play(stateName, layer, normalizedTime);
        public void CrossFadeInFixedTime(string stateName, float duration, int layer = -1) => Play(stateName, layer);
        public void Rebind() { _layers.Clear(); }
        public void Update(float deltaTime) { foreach (var k in _layers.Keys.ToList()) { var s = _layers[k]; _layers[k] = (s.name, s.start, s.offset + deltaTime * _speed); } }
        /// <summary>
        /// Always true; Unity reports whether the layer has that state.
        /// </summary>
        public bool HasState(int layer, int stateID) => true;

        float ClipLength(string state)
        {
            var clip = runtimeAnimatorController?.animationClips.FirstOrDefault(c => c != null && c.name == state);
            return clip != null ? clip.length : 1f;
        }
        AnimatorStateInfo Info(int layer)
        {
            if (!_layers.TryGetValue(layer, out var s)) return new AnimatorStateInfo { _name = "", _length = 1f, _speed = _speed };
            var clip = runtimeAnimatorController?.animationClips.FirstOrDefault(c => c != null && c.name == s.name);
            float len = clip != null ? clip.length : 1f;
            float t = s.offset + (Now - s.start) * _speed;
            bool loop = clip != null && clip.isLooping;
            if (!loop) t = Math.Min(t, len);
            return new AnimatorStateInfo { _name = s.name, _time = t, _length = len, _speed = _speed, _loop = loop };
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info(layerIndex);
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;
        public bool IsInTransition(int layerIndex) => false;
        /// <summary>
        /// Layer weights are not kept: setting does nothing and reading gives 1, while Unity stores
        /// each layer's weight.
        /// </summary>
        public void SetLayerWeight(int layerIndex, float weight) { }
        public float GetLayerWeight(int layerIndex) => 1f;
    }

    // Legacy Animation component: plays named clips, isPlaying until the clip's length has passed.
    public sealed class Animation : Behaviour, System.Collections.IEnumerable
    {
        readonly List<AnimationClip> _clips = new();
        string _playing; float _start;
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public void AddClip(AnimationClip c, string newName) { c.name = newName; _clips.Add(c); }
        public AnimationClip GetClip(string name) => _clips.FirstOrDefault(c => c.name == name) ?? (clip != null && clip.name == name ? clip : null);
        public bool Play() => clip != null && Play(clip.name);
        public bool Play(string name) { if (GetClip(name) == null) return false; _playing = name; _start = Time.time; return true; }
        public void Stop() => _playing = null;
        public bool IsPlaying(string name) => _playing == name && isPlaying;
        public bool isPlaying
        {
            get
            {
                if (_playing == null) return false;
                var c = GetClip(_playing);
                return c != null && (c.isLooping || wrapMode == WrapMode.Loop || Time.time - _start < c.length);
            }
        }
        public System.Collections.IEnumerator GetEnumerator() => _clips.GetEnumerator();
    }

    public sealed class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public LightType type { get; set; } = LightType.Point;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        public virtual Bounds bounds => new(transform.position + (Vector3)offset, Vector3.zero);
        public virtual bool OverlapPoint(Vector2 point) => bounds.Contains(new Vector3(point.x, point.y, bounds.center.z));
    }
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public override Bounds bounds { get { var s = Vector3.Scale(size, transform.lossyScale); return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(s.x), Math.Abs(s.y), 0)); } }
    }
    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        float WorldRadius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
        public override Bounds bounds => new(transform.TransformPoint(offset), Vector3.one * WorldRadius * 2);
        public override bool OverlapPoint(Vector2 p) => ((Vector2)transform.TransformPoint(offset) - p).magnitude <= WorldRadius;
    }

    public sealed class Rigidbody2D : Component
    {
        public float gravityScale { get; set; } = 1f;
        public bool simulated { get; set; } = true;
        /// <summary>
        /// No simulation runs here: velocity, gravity and forces never move the body, unlike
        /// Unity's physics step.
        /// </summary>
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public RigidbodyType2D bodyType { get; set; }
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        /// <summary>
        /// Moves at once; Unity moves the body during the next physics step.
        /// </summary>
        public void MovePosition(Vector2 p) => position = p;
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    // Point queries against the enabled 2D colliders' shapes; a ray with a direction is tested against collider bounds.
    public static class Physics2D
    {
        static IEnumerable<Collider2D> Live => Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled);
        public static Collider2D OverlapPoint(Vector2 point) => Live.FirstOrDefault(c => c.OverlapPoint(point));
        public static Collider2D[] OverlapPointAll(Vector2 point) => Live.Where(c => c.OverlapPoint(point)).ToArray();
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity);
        /// <summary>
        /// layerMask is ignored, while Unity only hits colliders on the masked layers.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = -1)
        {
            if (direction == Vector2.zero) { var c = OverlapPoint(origin); return new RaycastHit2D { collider = c, point = origin }; }
            var d = direction.normalized; RaycastHit2D best = default; float bestT = distance;
            foreach (var c in Live)
            {
                var b = c.bounds; float t0 = 0, t1 = bestT;
                for (int i = 0; i < 2; i++)
                {
                    float o = origin[i], v = d[i], mn = b.min[i], mx = b.max[i];
                    if (Math.Abs(v) < 1e-9f) { if (o < mn || o > mx) { t0 = float.MaxValue; break; } continue; }
                    float a = (mn - o) / v, z = (mx - o) / v; if (a > z) (a, z) = (z, a);
                    t0 = Math.Max(t0, a); t1 = Math.Min(t1, z);
                }
                if (t0 <= t1 && t0 < bestT) { bestT = t0; best = new RaycastHit2D { collider = c, point = origin + d * t0, distance = t0 }; }
            }
            return best;
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = cam == null ? new Vector3(screenPoint.x, screenPoint.y, rect.position.z) : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z - cam.transform.position.z));
            // Always true here; Unity returns false when the screen ray misses the rectangle's
            // plane.
            return true;
        }
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out var w);
            localPoint = rect.InverseTransformPoint(w);
            return true;
        }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => RectangleContainsScreenPoint(rect, screenPoint, null);
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out var local);
            return rect.rect.Contains(local);
        }
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
    }
}

namespace UnityEngine.Rendering
{
    public sealed class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
    }
}
