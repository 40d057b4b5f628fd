// Stand-in for DOTween (DG.Tweening) shortcuts on core Unity types; shake/punch are decaying oscillations back to the start.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static float Axis(Vector3 p, int a) => a == 0 ? p.x : a == 1 ? p.y : p.z;
        static Vector3 With(Vector3 p, int a, float v) => a == 0 ? new Vector3(v, p.y, p.z) : a == 1 ? new Vector3(p.x, v, p.z) : new Vector3(p.x, p.y, v);
        static Vector3 Mul(Vector3 a, Vector3 b) => new(a.x * b.x, a.y * b.y, a.z * b.z);

        static TweenerCore<T> Snap<T>(TweenerCore<T> t, bool snapping) { t.snapping = snapping; return t; }

        static TweenerCore<Vector3> Move(Transform tr, bool local, Vector3 end, float d, bool snapping)
            => Snap(DOTween.Make(() => local ? tr.localPosition : tr.position, v => { if (local) tr.localPosition = v; else tr.position = v; }, end, d, tr), snapping);

        static TweenerCore<float> MoveAxis(Transform tr, bool local, int a, float end, float d, bool snapping)
            => Snap(DOTween.Make(() => Axis(local ? tr.localPosition : tr.position, a), v =>
            {
                if (local) tr.localPosition = With(tr.localPosition, a, v); else tr.position = With(tr.position, a, v);
            }, end, d, tr), snapping);

        public static TweenerCore<Vector3> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) => Move(target, false, endValue, duration, snapping);
        public static TweenerCore<float> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) => MoveAxis(target, false, 0, endValue, duration, snapping);
        public static TweenerCore<float> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) => MoveAxis(target, false, 1, endValue, duration, snapping);
        public static TweenerCore<float> DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false) => MoveAxis(target, false, 2, endValue, duration, snapping);
        public static TweenerCore<Vector3> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) => Move(target, true, endValue, duration, snapping);
        public static TweenerCore<float> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) => MoveAxis(target, true, 0, endValue, duration, snapping);
        public static TweenerCore<float> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) => MoveAxis(target, true, 1, endValue, duration, snapping);

        public static TweenerCore<Vector3> DOScale(this Transform target, Vector3 endValue, float duration)
            => DOTween.Make(() => target.localScale, v => target.localScale = v, endValue, duration, target);
        public static TweenerCore<Vector3> DOScale(this Transform target, float endValue, float duration) => target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        static TweenerCore<float> ScaleAxis(Transform tr, int a, float end, float d)
            => DOTween.Make(() => Axis(tr.localScale, a), v => tr.localScale = With(tr.localScale, a, v), end, d, tr);
        public static TweenerCore<float> DOScaleY(this Transform target, float endValue, float duration) => ScaleAxis(target, 1, endValue, duration);

        // Euler tween: Fast takes the shortest way per axis, FastBeyond360 goes to the given angles, *AxisAdd adds the angles to the start rotation.
        static TweenerCore<Vector3> Rotate(Transform tr, bool local, Vector3 end, float d, RotateMode mode)
        {
            bool add = mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd;
            Quaternion q0 = Quaternion.identity;
            Quaternion Get() => local ? tr.localRotation : tr.rotation;
            void Set(Quaternion q) { if (local) tr.localRotation = q; else tr.rotation = q; }
            var t = DOTween.Make(() => add ? Vector3.zero : Get().eulerAngles, v => Set(!add ? Quaternion.Euler(v)
                : mode == RotateMode.WorldAxisAdd ? Quaternion.Euler(v) * q0 : q0 * Quaternion.Euler(v)), end, d, tr);
            t.onStartup = x =>
            {
                q0 = Get();
                if (mode != RotateMode.Fast || x.relative) return;
                var s = x.startValue; var e = x.endValue;
                x.endValue = new Vector3(s.x + Mathf.DeltaAngle(s.x, e.x), s.y + Mathf.DeltaAngle(s.y, e.y), s.z + Mathf.DeltaAngle(s.z, e.z));
            };
            return t;
        }
        public static TweenerCore<Vector3> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(target, false, endValue, duration, mode);
        public static TweenerCore<Vector3> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(target, true, endValue, duration, mode);

        // Offset tweens: value = start + offset(t); the offset is zero at the end.
        internal static TweenerCore<Vector3> Offset(DOGetter<Vector3> get, DOSetter<Vector3> set, float d, object target, Func<float, Vector3> offset, bool snapping = false)
        {
            var t = DOTween.Make(get, set, Vector3.zero, d, target);
            t.lerp = (s, e, f) => f >= 1 ? s : s + offset(f);
            t.snapping = snapping;
            return t;
        }
        internal static Func<float, Vector3> Punch(Vector3 punch, int vibrato, float elasticity) => f =>
        {
            float s = MathF.Sin(f * MathF.PI * Math.Max(1, vibrato));
            return punch * ((s < 0 ? s * elasticity : s) * (1 - f));
        };
        /// <summary>
        /// The randomness and randomnessMode arguments of every shake overload are ignored, so each
        /// shake follows the same fixed sine pattern, unlike DOTween, which picks random shake
        /// directions.
        /// </summary>
        internal static Func<float, Vector3> Shake(Vector3 strength, int vibrato, bool fadeOut) => f =>
        {
            float w = f * Math.Max(1, vibrato) * 2 * MathF.PI;
            var dir = new Vector3(MathF.Sin(w), MathF.Sin(w * 1.31f + 1.7f), MathF.Sin(w * 0.77f + 3.1f));
            return Mul(strength, dir) * (fadeOut ? 1 - f : 1);
        };

        static TweenerCore<Vector3> LocalPos(Transform tr, float d, Func<float, Vector3> o, bool snapping = false) => Offset(() => tr.localPosition, v => tr.localPosition = v, d, tr, o, snapping);
        static TweenerCore<Vector3> LocalRot(Transform tr, float d, Func<float, Vector3> o) => Offset(() => tr.localEulerAngles, v => tr.localRotation = Quaternion.Euler(v), d, tr, o);
        static TweenerCore<Vector3> LocalScale(Transform tr, float d, Func<float, Vector3> o) => Offset(() => tr.localScale, v => tr.localScale = v, d, tr, o);

        public static TweenerCore<Vector3> DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1, bool snapping = false)
            => LocalPos(target, duration, Punch(punch, vibrato, elasticity), snapping);
        public static TweenerCore<Vector3> DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
            => LocalScale(target, duration, Punch(punch, vibrato, elasticity));
        public static TweenerCore<Vector3> DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
            => LocalRot(target, duration, Punch(punch, vibrato, elasticity));

        public static TweenerCore<Vector3> DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full)
            => LocalPos(target, duration, Shake(new Vector3(strength, strength, 0), vibrato, fadeOut), snapping);
        public static TweenerCore<Vector3> DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full)
            => LocalPos(target, duration, Shake(strength, vibrato, fadeOut), snapping);
        public static TweenerCore<Vector3> DOShakeRotation(this Transform target, float duration, float strength = 90, int vibrato = 10, float randomness = 90, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full)
            => LocalRot(target, duration, Shake(new Vector3(strength, strength, strength), vibrato, fadeOut));
        public static TweenerCore<Vector3> DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full)
            => LocalRot(target, duration, Shake(strength, vibrato, fadeOut));
        public static TweenerCore<Vector3> DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full)
            => LocalScale(target, duration, Shake(new Vector3(strength, strength, strength), vibrato, fadeOut));
        public static TweenerCore<Vector3> DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full)
            => LocalScale(target, duration, Shake(strength, vibrato, fadeOut));

        // RectTransform (DOTweenModuleUI)
        public static TweenerCore<Vector2> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
            => Snap(DOTween.Make(() => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, target), snapping);
        public static TweenerCore<float> DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
            => Snap(DOTween.Make(() => target.anchoredPosition.x, v => target.anchoredPosition = new Vector2(v, target.anchoredPosition.y), endValue, duration, target), snapping);
        public static TweenerCore<float> DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
            => Snap(DOTween.Make(() => target.anchoredPosition.y, v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v), endValue, duration, target), snapping);
        public static TweenerCore<Vector2> DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
            => Snap(DOTween.Make(() => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, target), snapping);
        public static TweenerCore<Vector3> DOShakeAnchorPos(this RectTransform target, float duration, float strength = 100, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full)
            => target.DOShakeAnchorPos(duration, new Vector2(strength, strength), vibrato, randomness, snapping, fadeOut, randomnessMode);
        public static TweenerCore<Vector3> DOShakeAnchorPos(this RectTransform target, float duration, Vector2 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full)
            => Offset(() => target.anchoredPosition, v => target.anchoredPosition = v, duration, target, Shake(strength, vibrato, fadeOut), snapping);

        // Colors and alpha
        static TweenerCore<float> Alpha(DOGetter<Color> get, DOSetter<Color> set, float end, float d, object target)
            => DOTween.Make(() => get().a, a => { var c = get(); c.a = a; set(c); }, end, d, target);

        public static TweenerCore<Color> DOColor(this SpriteRenderer target, Color endValue, float duration)
            => DOTween.Make(() => target.color, v => target.color = v, endValue, duration, target);
        public static TweenerCore<float> DOFade(this SpriteRenderer target, float endValue, float duration)
            => Alpha(() => target.color, v => target.color = v, endValue, duration, target);
        public static TweenerCore<float> DOFade(this CanvasGroup target, float endValue, float duration)
            => DOTween.Make(() => target.alpha, v => target.alpha = v, endValue, duration, target);
        public static TweenerCore<float> DOFade(this AudioSource target, float endValue, float duration)
            => DOTween.Make(() => target.volume, v => target.volume = v, endValue, duration, target);
        /// <summary>
        /// There is no HasProperty check here, unlike DOTween, which logs a missing material
        /// property and returns null instead of a tween.
        /// </summary>
        public static TweenerCore<float> DOFloat(this Material target, float endValue, string property, float duration)
            => DOTween.Make(() => target.GetFloat(property), v => target.SetFloat(property, v), endValue, duration, target);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
        public static int DOKill(this Material target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
