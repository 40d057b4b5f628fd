using UnityEngine;

namespace Obmelia.PlayScene.Beach
{
    // A figure's animation: the clip playing, its frame rate and whether it loops
    public class CharacterAnimator : MonoBehaviour
    {
        public string CurrentAnimation;
        public float FrameRate;
        public bool IsLoop;

        // reset: the clip starts over even when it is already playing
        public void SetAnimation(string animationName, float frameRate, bool loop, bool reset)
        {
            // Without reset, the same clip keeps its old frame rate and loop even when new ones
            // are given.
            if (!reset && CurrentAnimation == animationName) return;
            CurrentAnimation = animationName;
            FrameRate = frameRate;
            IsLoop = loop;
        }
    }
}
