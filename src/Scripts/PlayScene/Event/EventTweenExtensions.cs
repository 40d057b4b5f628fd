using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // The short forms the event scenes use: null and show checks, move a transform over time, or wait out a value's tween
    public static class EventTweenExtensions
    {
        public static bool IsUnityNull(this Object obj) => obj == null;

        public static void ActiveSelf(this GameObject go) => go.SetActive(true);

        public static UniTask To(this Transform transform, Vector3 target, float duration) =>
            transform.DOMove(target, duration).AsyncWaitForCompletion();

        // A value copy has nothing to write back to: the tween only takes its time
        public static UniTask To(this float value, float target, float duration) =>
            DOTween.To(() => value, v => value = v, target, duration).AsyncWaitForCompletion();

        public static UniTask To(this Vector3 value, Vector3 target, float duration) =>
            DOTween.To(() => value, v => value = v, target, duration).AsyncWaitForCompletion();

        public static Vector3 SetX(this Vector3 v, float x) => new(x, v.y, v.z);

        public static Vector3 Add(this Vector3 v, float x = 0, float y = 0, float z = 0) => new(v.x + x, v.y + y, v.z + z);
    }
}
