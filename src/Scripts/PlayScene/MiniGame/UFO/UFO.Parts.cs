namespace Obmelia.PlayScene.MiniGame.UFO
{
    public partial class UFO
    {
        // No alien before the round has started (Ready schedules the first one)
        public override void ResetForPlay()
        {
            _isAlienShowing = false;
            _nextAlienMoveTime = float.MaxValue;
        }
    }
}
