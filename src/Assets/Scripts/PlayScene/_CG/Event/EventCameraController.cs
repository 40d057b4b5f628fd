using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.GameSystem
{
    // The camera of the CG events: what it looks at, its zoom, its panning and its add-on cameras
    public class EventCameraController
    {
        public static EventCameraController Instance { get; } = new();

        public readonly EventAddonCameras ProCamera2DAddonCameras = new();
        public readonly EventCameraPanning ProCamera2DPanning = new();
        public Transform Target;
        public Vector3 Offset;
        public float Zoom = 1f;

        public void SetAtOffset(Transform target, Vector3 offset)
        {
            Target = target;
            Offset = offset;
        }

        public UniTask DOZoom(float zoom, float duration = 0.5f) =>
            DOTween.To(() => Zoom, value => Zoom = value, zoom, duration).AsyncWaitForCompletion();
    }
}
