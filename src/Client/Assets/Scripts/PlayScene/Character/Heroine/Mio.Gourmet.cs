using System;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // Mio's figure as her mission scenes walk it
    public partial class Mio
    {
        public bool Visible { get => gameObject.activeSelf; set => gameObject.SetActive(value); }

        public Vector3 Position { get => transform.localPosition; set => transform.localPosition = value; }

        public Vector3 Scale { get => transform.localScale; set => transform.localScale = value; }

        // Walks to the point in that time; each step goes to onStep, which places her
        public Tween Move(Vector3 target, float duration, Action<Vector3> onStep, Ease ease, Action onComplete) =>
            DOTween.To(() => Position, v => onStep(v), target, duration).SetEase(ease).OnComplete(() => onComplete?.Invoke());

        // Her figure is drawn in front of the scene
        public static void Prioritye()
        {
            if (MioObj is { } mio && mio.TryGetComponent<SpriteRenderer>(out var renderer)) renderer.sortingOrder = 1;
        }
    }
}
