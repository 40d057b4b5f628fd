using System.Collections.Generic;

namespace Obmelia.PlayScene.Home.Kitchen
{
    // The animation (by number) playing on each track of a character.
    public class SpineAnimationState
    {
        public readonly Dictionary<int, (int Animation, bool Loop)> Tracks = new();

        public void SetAnimation(int track, int animation, bool loop) => Tracks[track] = (animation, loop);
    }
}
