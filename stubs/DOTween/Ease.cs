// Stand-in for DOTween (DG.Tweening) easing: Robert Penner's curves; the Flash eases are approximated.
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce,
        Flash, InFlash, OutFlash, InOutFlash, INTERNAL_Zero, INTERNAL_Custom
    }

    internal static class EaseCurves
    {
        const float Pi = MathF.PI;

        static float In(float t, int p) => MathF.Pow(t, p);
        static float Out(float t, int p) => 1 - MathF.Pow(1 - t, p);
        static float InOut(float t, int p) => t < 0.5f ? MathF.Pow(2, p - 1) * MathF.Pow(t, p) : 1 - MathF.Pow(-2 * t + 2, p) / 2;

        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d; return n * t * t + 0.984375f;
        }

        /// <summary>
        /// The elastic eases ignore the overshoot value passed to Eval and use a fixed amplitude
        /// and period, unlike DOTween, where the overshoot value sets the elastic amplitude and a
        /// period can also be set.
        /// </summary>
        static float Elastic(float t, Ease e)
        {
            if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
            const float c4 = 2 * Pi / 3, c5 = 2 * Pi / 4.5f;
            return e switch
            {
                Ease.InElastic => -MathF.Pow(2, 10 * t - 10) * MathF.Sin((t * 10 - 10.75f) * c4),
                Ease.OutElastic => MathF.Pow(2, -10 * t) * MathF.Sin((t * 10 - 0.75f) * c4) + 1,
                _ => t < 0.5f ? -(MathF.Pow(2, 20 * t - 10) * MathF.Sin((20 * t - 11.125f) * c5)) / 2
                              : MathF.Pow(2, -20 * t + 10) * MathF.Sin((20 * t - 11.125f) * c5) / 2 + 1,
            };
        }

        internal static float Eval(Ease e, float t, float s)
        {
            if (t <= 0) t = 0; else if (t >= 1) t = 1;
            float s2 = s * 1.525f;
            return e switch
            {
                Ease.Linear or Ease.Flash or Ease.INTERNAL_Custom => t,
                Ease.INTERNAL_Zero => 1,
                Ease.InSine => 1 - MathF.Cos(t * Pi / 2),
                Ease.OutSine => MathF.Sin(t * Pi / 2),
                Ease.InOutSine => -(MathF.Cos(Pi * t) - 1) / 2,
                Ease.InQuad or Ease.InFlash => In(t, 2),
                Ease.InOutQuad or Ease.InOutFlash => InOut(t, 2),
                Ease.InCubic => In(t, 3), Ease.OutCubic => Out(t, 3), Ease.InOutCubic => InOut(t, 3),
                Ease.InQuart => In(t, 4), Ease.OutQuart => Out(t, 4), Ease.InOutQuart => InOut(t, 4),
                Ease.InQuint => In(t, 5), Ease.OutQuint => Out(t, 5), Ease.InOutQuint => InOut(t, 5),
                Ease.InExpo => t == 0 ? 0 : MathF.Pow(2, 10 * t - 10),
                Ease.OutExpo => t == 1 ? 1 : 1 - MathF.Pow(2, -10 * t),
                Ease.InOutExpo => t == 0 || t == 1 ? t : t < 0.5f ? MathF.Pow(2, 20 * t - 10) / 2 : (2 - MathF.Pow(2, -20 * t + 10)) / 2,
                Ease.InCirc => 1 - MathF.Sqrt(1 - t * t),
                Ease.OutCirc => MathF.Sqrt(1 - (t - 1) * (t - 1)),
                Ease.InOutCirc => t < 0.5f ? (1 - MathF.Sqrt(1 - 4 * t * t)) / 2 : (MathF.Sqrt(1 - MathF.Pow(-2 * t + 2, 2)) + 1) / 2,
                Ease.InElastic or Ease.OutElastic or Ease.InOutElastic => Elastic(t, e),
                Ease.InBack => (s + 1) * t * t * t - s * t * t,
                Ease.OutBack => 1 + (s + 1) * MathF.Pow(t - 1, 3) + s * MathF.Pow(t - 1, 2),
                Ease.InOutBack => t < 0.5f ? MathF.Pow(2 * t, 2) * ((s2 + 1) * 2 * t - s2) / 2
                                           : (MathF.Pow(2 * t - 2, 2) * ((s2 + 1) * (t * 2 - 2) + s2) + 2) / 2,
                Ease.InBounce => 1 - OutBounce(1 - t),
                Ease.OutBounce => OutBounce(t),
                Ease.InOutBounce => t < 0.5f ? (1 - OutBounce(1 - 2 * t)) / 2 : (1 + OutBounce(2 * t - 1)) / 2,
                _ => Out(t, 2), // Unset, OutQuad, OutFlash: DOTween's default ease
            };
        }
    }
}
