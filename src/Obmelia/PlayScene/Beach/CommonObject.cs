namespace Obmelia.PlayScene.Beach
{
    // A prop of the beach animated like a figure, its clip starting at a given time
    public class CommonObject : CharacterAnimator
    {
        public float StartTime;

        public void SetAnimation(string animationName, float frameRate, bool loop, bool reset, float startTime)
        {
            SetAnimation(animationName, frameRate, loop, reset);
            // StartTime is set even when the base call returned early for the same clip.
            StartTime = startTime;
        }
    }
}
