/*
 * Plays a looping Spine animation on track 0, chosen by the current time of day, and restarts it
 * each time RefreshTimely runs. Show does nothing here, while Hide deactivates the object.
 */
using Spine.Unity;
using UnityEngine;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    public class NormalFan : MonoBehaviour, IShowable, ITimelyRefresh
    {
        [SerializeField]
        public SkeletonAnimation _skeletonAnimation;
        [SerializeField]
        public SerializedDictionary<TimeID, string> _panAnimations;
        public string AnimationName => _panAnimations[ClockManager.GetInstance().CurrentTime];

        public void Show() { }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void RefreshTimely()
        {
            _skeletonAnimation.state.SetAnimation(0, AnimationName, true);
        }
    }
}
