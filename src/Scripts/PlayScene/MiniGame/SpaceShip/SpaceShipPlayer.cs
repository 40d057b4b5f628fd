/*
 * Moves a UI rect by a normalized direction scaled by speed and frame time, then clamps it to a
 * square field centred on the anchor. Exploding freezes movement until something clears the flag
 * again.
 */
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.SpaceShip
{
    // The player's ship: moves with the arrow keys inside the play field and explodes when hit
    public class SpaceShipPlayer : MonoBehaviour
    {
        [SerializeField] public RectTransform _rectTransform;
        [SerializeField] public float _speed = 500f;
        [SerializeField] public float _fieldHalfSize = 440f;
        [SerializeField] public GameObject _explosion;
        public bool _isExploded;

        public RectTransform RectTransform => _rectTransform;

        public void Movement(Vector2 direction)
        {
            if (_isExploded) return;
            // Normalizing keeps diagonal speed equal to straight speed: at 500 and 0.02 s a frame
            // the ship moves 10 units either way. A zero direction moves it not at all.
            var position = _rectTransform.anchoredPosition + direction.normalized * _speed * Time.deltaTime;
            position.x = Mathf.Clamp(position.x, -_fieldHalfSize, _fieldHalfSize);
            position.y = Mathf.Clamp(position.y, -_fieldHalfSize, _fieldHalfSize);
            _rectTransform.anchoredPosition = position;
        }

        public void Explode()
        {
            _isExploded = true;
            // The explosion object is optional.
            if (_explosion != null) _explosion.SetActive(true);
        }
    }
}
