/*
 * Every show or hide variant goes through Fade. Fade activates the object when showing, tweens a
 * SpriteRenderer's alpha between 0 and 1 over the duration, or only waits that long when there is
 * no SpriteRenderer. When hiding, it deactivates the object afterwards.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace ADV
{
    // Shows and hides the event scenes' pictures with a fade; waits for their tweens
    public static class TsumiExtensions
    {
        public static UniTask Restore2DAsync(this GameObject go, float duration = 0.5f) => Fade(go, true, duration);
        public static UniTask Appear2DAsync(this GameObject go, float duration = 0.5f) => Fade(go, true, duration);
        public static UniTask Disappear2DAsync(this GameObject go, float duration = 0.5f) => Fade(go, false, duration);
        public static UniTask Restore3DAsync(this GameObject go, float duration = 0.5f) => Fade(go, true, duration);
        public static UniTask Disappear3DAsync(this GameObject go, float duration = 0.5f) => Fade(go, false, duration);
        public static UniTask restore3dAsync(this GameObject go, float duration = 0.5f) => Fade(go, true, duration);
        public static UniTask kariRestore3dAsync(this GameObject go, float duration = 0.5f) => Fade(go, true, duration);
        public static UniTask kariDisappeared3dAsync(this GameObject go, float duration = 0.5f) => Fade(go, false, duration);

        static async UniTask Fade(GameObject go, bool show, float duration)
        {
            // A null or destroyed object returns at once.
            if (go == null) return;
            if (show) go.SetActive(true);
            var renderer = go.GetComponent<SpriteRenderer>();
            if (renderer != null)
            {
                // Alpha starts at the fade's opposite end, so every fade covers the full range.
                renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, show ? 0f : 1f);
                await renderer.DOFade(show ? 1f : 0f, duration).AsyncWaitForCompletion();
            }
            else await UniTask.Delay(System.TimeSpan.FromSeconds(duration));
            // Checked again because the object can be destroyed during the await.
            if (!show && go != null) go.SetActive(false);
        }

        /// <summary>
        /// Y takes the absolute value, so a negative scale mirrors only horizontally: -1 gives (-1,
        /// 1, 1).
        /// </summary>
        public static void SetScale(this GameObject go, float scale) => go.transform.localScale = new Vector3(scale, Mathf.Abs(scale), 1f);

        /// <summary>
        /// The result replaces only x: from x 3 to 5 adds 2 and keeps y and z.
        /// </summary>
        public static void SetPosX(this GameObject go, float x) => go.transform.localPosition = go.transform.localPosition.setZ(go.transform.localPosition.z) + new Vector3(x - go.transform.localPosition.x, 0f, 0f);

        public static Vector3 setZ(this Vector3 v, float z) => new(v.x, v.y, z);

        public static UniTask WaitUntilComplete(this Tween tween) => tween.AwaitForComplete();
    }
}
