/*
 * Clears the round from LateUpdate once no time remains, and a reset rearms the player and timer.
 */
namespace Obmelia.PlayScene.MiniGame.SpaceShip
{
    // Surviving until the timer runs out clears the game
    public partial class SpaceShip
    {
        public void LateUpdate()
        {
            if (!Interactable || _isEnd || _timer.RemainTime > 0f) return;
            IsClear = true;
            ClearMiniGame();
        }

        public override void ResetForPlay()
        {
            // Each live bullet goes back to the pool before the list is emptied.
            foreach (var bullet in ActiveBullets) BulletPool.Set(bullet);
            ActiveBullets.Clear();
            _player._isExploded = false;
            _timer.ResetState();
        }
    }
}
