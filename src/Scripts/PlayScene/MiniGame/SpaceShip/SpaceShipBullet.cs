/*
 * Moves a bullet each frame by _direction, which is a velocity in units per second set through
 * Shoot. SpaceShip reads _direction both for culling and for its extra drift after a clear.
 */
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.SpaceShip
{
    /// <summary>
    /// 미니 게임_우주선_총알
    /// </summary>
    public class SpaceShipBullet : MonoBehaviour
    {
        /// <summary>
        /// Assigned in the inspector; SpaceShip tests this transform's position against the player
        /// rect.
        /// </summary>
        public RectTransform RectTransform;
       
        public Vector2 _direction;

        public void Shoot(Vector2 direction) {
            _direction = direction;
        }

        public void Update() {
            transform.position += (Vector3)_direction * Time.deltaTime;
        }
    }
}
