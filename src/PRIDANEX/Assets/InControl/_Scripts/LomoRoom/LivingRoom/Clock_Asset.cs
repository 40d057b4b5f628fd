/*
 * Sets the clock's Spine animation on track 0 from the current time of day whenever RefreshTimely
 * runs. The animation plays once instead of looping.
 */
using Spine.Unity;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    public class Clock : SpotObject, ITimelyRefresh
    {
        [UnityEngine.SerializeField]
        public SkeletonAnimation _skeletonAnimation;
        [UnityEngine.SerializeField]
        public SerializedDictionary<TimeID, string> _animations;
        public string AnimationName => _animations[ClockManager.GetInstance().CurrentTime];

        public void RefreshTimely() 
        {
            _skeletonAnimation.state.SetAnimation(0, AnimationName, false);
        }
    }
}
