/*
 * Shared tween settings: a half-second default duration and the exponential ease-out curve.
 */
using DG.Tweening;

namespace Obmelia.UI
{
    public static class AnimationConfig
    {
        public const float Default_Duration = 0.5f;
        public const Ease OutExpo = Ease.OutExpo;
    }
}
