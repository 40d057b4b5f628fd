/*
 * Runs a dodge minigame. Each frame while the game is not cleared, arrow keys move the player.
 * Bullets spawn on the edge of a square 480 units out from the origin and fly toward it, and any
 * bullet whose position lands inside the player's rect fails the game. Spawn times are scheduled
 * against the timer's RemainTime rather than a separate clock. Bullets come from BulletPool and
 * stay in ActiveBullets until they are past the centre and beyond 480 units out, when they go back
 * to the pool. After a clear, the remaining bullets keep drifting faster.
 */
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.SpaceShip
{
    /// <summary>
    /// 미니 게임_우주선
    /// </summary>
    public partial class SpaceShip : MiniGameBase
    {
        [Space(10)]
        [SerializeField] public SpaceShipBullet _bulletPrefab;
        [SerializeField] public Transform _bulletParent;
        [SerializeField] public Transform _bulletPoolParent;

        [Space(10)]
        [SerializeField] public SpaceShipPlayer _player;
        [Space(10)]
        [SerializeField] public SpaceShipTimer _timer;

        [Space(10), SerializeField] public AudioClip _explodeAudioClip; // 폭발 효과음

        [Space(10), SerializeField] public float _playerSpeed = 500f;
        [SerializeField] public float _minBulletSpeed = 500f;
        [SerializeField] public float _maxBulletSpeed = 1500f;

        public readonly ObjectPool<SpaceShipBullet> BulletPool = new ObjectPool<SpaceShipBullet>();
        public readonly List<SpaceShipBullet> ActiveBullets = new List<SpaceShipBullet>();

        public override string Name => "SpaceShip";
        public override MiniGameType Type => MiniGameType.SpaceShip;
        public override string GuideText => "운석 피하기";

        public float _nextSpawnTime;


        public override void Init(MiniGameID miniGameID) {
            base.Init(miniGameID);

            // The template object is hidden so it neither draws nor moves on its own.
            _bulletPrefab.gameObject.SetActive(false);

            _timer.Init(this);
        }

        public override async UniTask Ready() {
            await base.Ready();

            // RemainTime here equals _timeLimit, because Init left the slider at 1. With 30 s and
            // a roll of 0.7, the first bullet spawns once RemainTime drops below 29.3.
            _nextSpawnTime = _timer.RemainTime - Random.Range(0.5f, 1f);
            _timer.StartTimer();
        }

        public override void EndMiniGameProcess() {
            _timer.EndTimer();
        }

        public void Update() {
            if (IsClear == false) {
                PlayerMovement();
                SpawnBullet();
                CheckCollision();
            }
            else {
                // This moves bullets by three times their velocity on top of each bullet's own
                // Update, so they travel at four times their speed. None are returned to the pool
                // here.
                ActiveBullets.ForEach((x) => x.transform.position += (Vector3)x._direction * Time.deltaTime * 3);
            }
        }

        /// <summary>
        /// Later checks win: holding left and right together gives x = 1, and holding up and down
        /// gives y = -1.
        /// </summary>
        public void PlayerMovement() {
            Vector2 movement = Vector2.zero;
            if (Input.GetKey(KeyCode.LeftArrow)) {
                movement.x = -1;
            }
            if (Input.GetKey(KeyCode.RightArrow)) {
                movement.x = 1;
            }
            if (Input.GetKey(KeyCode.UpArrow)) {
                movement.y = 1;
            }
            if (Input.GetKey(KeyCode.DownArrow)) {
                movement.y = -1;
            }

            _player.Movement(movement);
        }

        public void SpawnBullet() {
            // A bullet spawns once RemainTime falls to _nextSpawnTime. Once RemainTime reaches 0,
            // the first clause holds every frame, so one bullet spawns per frame.
            if (_timer.RemainTime <= 0 ||_nextSpawnTime > _timer.RemainTime) {
                var bullet = BulletPool.Get(_bulletParent, _bulletPrefab);
                var position = CreateBulletPosition();
                bullet.transform.position = position;
                // The velocity points from the spawn point toward the origin at 500 to 1500 units
                // per second.
                bullet.Shoot(-position.normalized * Random.Range(_minBulletSpeed, _maxBulletSpeed));

                ActiveBullets.Add(bullet);

                // The next spawn comes 0.25 to 1 s of timer time later.
                _nextSpawnTime = _timer.RemainTime - Random.Range(0.25f, 1f);
            }
        }

        public void CheckCollision() {
            // Bullets are collected here and removed after the loop, because ActiveBullets cannot
            // be changed during the foreach.
            List<SpaceShipBullet> bullets = new List<SpaceShipBullet>();

            foreach (var i in ActiveBullets) {
                if (RectTransformUtility.RectangleContainsScreenPoint(_player.RectTransform, i.RectTransform.position)) {
                    _player.Explode();
                    SetMiniGameFailure();
                    // The method returns on the first hit, so no bullets are recycled on that
                    // frame.
                    return;
                }

                // A positive dot product means the bullet has passed the centre and is moving
                // outward. A fresh bullet at (480, 100) has magnitude above 480 but a negative dot
                // product, so it is not culled when it spawns.
                if (Vector2.Dot(i.transform.position, i._direction) > 0f && i.transform.position.magnitude > 480f) {
                    bullets.Add(i);
                }
            }

            foreach (var i in bullets) {
                ActiveBullets.Remove(i);
                BulletPool.Set(i);
            }
        }

        public static Vector2 CreateBulletPosition() {
            // Random.Range with int arguments excludes the upper bound, giving sides 0 to 3 with
            // equal odds. Corner spawns lie 480√2 ≈ 679 units out.
            int i = Random.Range(0, 4);

            Vector2 position = Vector2.zero;

            switch (i) {
                case 0: // 위에서 아래로 
                    position = new Vector2(Random.Range(-480f, 480f), 480);
                    break;

                case 1: // 아래로 위로 
                    position = new Vector2(Random.Range(-480f, 480f), -480);
                    break;

                case 2: // 오른에서 왼쪽으로 
                    position = new Vector2(480, Random.Range(-480f, 480f));
                    break;

                case 3: // 왼쪽에서 오른쪽으로 
                    position = new Vector2(-480, Random.Range(-480f, 480f));
                    break;
            }



            return position;
        }
    }
}
