// Stand-in for DOTween (DG.Tweening) shortcuts on UnityEngine.UI types (DOTweenModuleUI); Graphic covers Image, Text and TMP_Text.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static TweenerCore<Color> DOColor(this Graphic target, Color endValue, float duration)
            => DOTween.Make(() => target.color, v => target.color = v, endValue, duration, target);
        public static TweenerCore<float> DOFade(this Graphic target, float endValue, float duration)
            => DOTween.Make(() => target.color.a, a => { var c = target.color; c.a = a; target.color = c; }, endValue, duration, target);
        public static TweenerCore<float> DOValue(this Slider target, float endValue, float duration, bool snapping = false)
        {
            var t = DOTween.Make(() => target.value, v => target.value = v, endValue, duration, target);
            t.snapping = snapping;
            return t;
        }
    }
}
