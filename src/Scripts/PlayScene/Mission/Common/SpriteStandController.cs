using UnityEngine;

namespace PelleTec.UI.Simple
{
    // The standing picture of an event: its picture, what it is drawn with, and the animation it plays
    public class SpriteStandController
    {
        public Sprite SpriteStand;
        public SpritePriority Priority = SpritePriority.Sprite;
        public SpineSpriteSkeletonAnimationID Animation { get; private set; }
        public bool Loop { get; private set; }
        public float DefaultTimeAfter { get; private set; }

        public void PlayAnimation(SpineSpriteSkeletonAnimationID animationID, bool loop)
        {
            Priority = SpritePriority.Spine;
            (Animation, Loop) = (animationID, loop);
        }

        // back to the default animation after the given seconds
        public void OnDefaultTimeAnimation(float seconds) => DefaultTimeAfter = seconds;
    }
}
