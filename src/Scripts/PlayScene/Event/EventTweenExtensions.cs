using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // The short forms the event scenes use: null and show checks, move a transform over time
    public static class EventTweenExtensions
    {
        /// <summary>
        /// Unity's == counts destroyed objects as null, which the ?? and ?. operators do not.
        /// </summary>
        public static bool IsUnityNull(this Object obj) => obj == null;

        public static void ActiveSelf(this GameObject go) => go.SetActive(true);

        /// <summary>
        /// Moves in world space. The task ends when the tween completes.
        /// </summary>
        public static UniTask To(this Transform transform, Vector3 target, float duration) =>
            transform.DOMove(target, duration).AsyncWaitForCompletion();

        public static Vector3 SetX(this Vector3 v, float x) => new(x, v.y, v.z);

        public static Vector3 Add(this Vector3 v, float x = 0, float y = 0, float z = 0) => new(v.x + x, v.y + y, v.z + z);
    }
}
