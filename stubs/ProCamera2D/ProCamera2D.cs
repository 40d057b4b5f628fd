// Stand-in for ProCamera2D (Com.LuisPedroFonseca.ProCamera2D): a camera that follows its targets each frame, with numeric boundaries and named shakes.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class CameraTarget
    {
        public Transform TargetTransform;
        public float TargetInfluenceH = 1f, TargetInfluenceV = 1f;
        public Vector2 TargetOffset;
    }

    public class ProCamera2D : MonoBehaviour
    {
        static ProCamera2D _instance;
        public static ProCamera2D Instance => _instance ? _instance : _instance = FindObjectOfType<ProCamera2D>();
        public static bool Exists => Instance != null;
        public static bool IsInitialized => Exists;

        public List<CameraTarget> CameraTargets = new();
        public bool FollowHorizontal = true, FollowVertical = true;
        public float HorizontalFollowSmoothness = 0.15f, VerticalFollowSmoothness = 0.15f;
        public float CameraSize = 5f;
        public float TargetX, TargetY;

        public Vector2 FollowSmoothness
        {
            get => new Vector2(HorizontalFollowSmoothness, VerticalFollowSmoothness);
            set { HorizontalFollowSmoothness = value.x; VerticalFollowSmoothness = value.y; }
        }

        public float CameraTargetFrameSize { get => CameraSize; set => CameraSize = value; }

        /// <summary>
        /// The duration is ignored, so the target gets its full influence at once; ProCamera2D
        /// instead raises the influence from zero over that time.
        /// </summary>
        public CameraTarget AddCameraTarget(Transform targetTransform, float targetInfluenceH = 1f, float targetInfluenceV = 1f, float duration = 0f, Vector2 targetOffset = default)
        {
            var t = new CameraTarget { TargetTransform = targetTransform, TargetInfluenceH = targetInfluenceH, TargetInfluenceV = targetInfluenceV, TargetOffset = targetOffset };
            CameraTargets.Add(t);
            return t;
        }

        /// <summary>
        /// The duration is ignored here too, so the target is dropped at once rather than faded
        /// out.
        /// </summary>
        public void RemoveCameraTarget(Transform targetTransform, float duration = 0f) => CameraTargets.RemoveAll(t => t.TargetTransform == targetTransform);

        protected void LateUpdate()
        {
            float x = 0, y = 0, wx = 0, wy = 0;
            foreach (var t in CameraTargets)
            {
                if (!t.TargetTransform) continue;
                var p = t.TargetTransform.position;
                x += (p.x + t.TargetOffset.x) * t.TargetInfluenceH; wx += t.TargetInfluenceH;
                y += (p.y + t.TargetOffset.y) * t.TargetInfluenceV; wy += t.TargetInfluenceV;
            }
            var pos = transform.position;
            TargetX = wx > 0 ? x / wx : pos.x;
            TargetY = wy > 0 ? y / wy : pos.y;
            var b = GetComponent<ProCamera2DNumericBoundaries>();
            if (b && b.enabled && b.UseNumericBoundaries)
            {
                TargetX = Mathf.Clamp(TargetX, b.TargetLeftBoundary, b.TargetRightBoundary);
                TargetY = Mathf.Clamp(TargetY, b.TargetBottomBoundary, b.TargetTopBoundary);
            }
            if (FollowHorizontal) pos.x = Follow(pos.x, TargetX, HorizontalFollowSmoothness);
            if (FollowVertical) pos.y = Follow(pos.y, TargetY, VerticalFollowSmoothness);
            transform.position = pos;
            // starts from the camera's size; a size set through ProCamera2D goes to the camera (others may size the camera directly)
            var cam = GetComponent<Camera>();
            if (cam && float.IsNaN(_appliedSize)) CameraSize = _appliedSize = cam.orthographicSize;
            else if (cam && CameraSize != _appliedSize) cam.orthographicSize = _appliedSize = CameraSize;
        }
        float _appliedSize = float.NaN;

        static float Follow(float from, float to, float smoothness) =>
            smoothness <= 0f ? to : Mathf.Lerp(from, to, Mathf.Clamp01(Time.deltaTime / smoothness));
    }

    public class ProCamera2DNumericBoundaries : MonoBehaviour
    {
        public bool UseNumericBoundaries = true;
        public float TargetLeftBoundary = float.MinValue, TargetRightBoundary = float.MaxValue;
        public float TargetBottomBoundary = float.MinValue, TargetTopBoundary = float.MaxValue;
    }

    public class ProCamera2DShake : MonoBehaviour
    {
        static ProCamera2DShake _instance;
        public static ProCamera2DShake Instance => _instance ? _instance : _instance = FindObjectOfType<ProCamera2DShake>();

        public float Duration = 0.5f;
        public string CurrentPreset { get; private set; }
        public bool IsShaking => _timeLeft > 0f;
        float _timeLeft;

        /// <summary>
        /// Only the preset name and a countdown from Duration are recorded, and nothing moves the
        /// camera; the library shakes the camera with the preset's settings.
        /// </summary>
        public void Shake(string presetName) { CurrentPreset = presetName; _timeLeft = Duration; }
        protected void Update() { if (_timeLeft > 0f) _timeLeft -= Time.deltaTime; }
    }
}
