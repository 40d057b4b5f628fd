/*
 * Reports whether a named animation exists on each of three Spine component types. It loads the
 * skeleton data from the component's data asset and searches its animations.
 */
using System.Runtime.CompilerServices;
using Spine;
using Spine.Unity;

public static class SpineExtensions
{
    #region SkeletonAnimation
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsExistAnimation(this SkeletonGraphic skeletonGraphic, string animationName)
    {
        // The name match uses string equality, so it is exact and case-sensitive; no match gives
        // false.
        return skeletonGraphic.skeletonDataAsset
            .GetSkeletonData(true)
            .Animations.Find(animation => animation.Name == animationName) != null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsExistAnimation(this SkeletonMecanim skeletonMecanim, string animationName)
    {
        return skeletonMecanim.SkeletonDataAsset
            .GetSkeletonData(true)
            .Animations.Find(animation => animation.Name == animationName) != null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsExistAnimation(this SkeletonAnimation skeletonAnimation, string animationName)
    {
        return skeletonAnimation.SkeletonDataAsset
            .GetSkeletonData(true)
            .Animations.Find(animation => animation.Name == animationName) != null;
    }
    #endregion
}
