using Spine.Unity;

namespace Constants.Gimmick
{
    // An event figure's skeleton can be frozen in its pose
    public static class SkeletonEventExtensions
    {
        extension(SkeletonAnimation anim)
        {
            public SkeletonAnimation CurrentSkeleton => anim;
        }

        public static void SetPreventUpdateAllBone(this SkeletonAnimation anim, bool prevent) => anim.timeScale = prevent ? 0f : 1f;
    }
}
