using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // The play camera: which sector it shows (kept by SpotManager), zoom and shake.
    public class CameraController : Singleton<CameraController>
    {
        /// <summary>
        /// The orthographic size used by Zoom's default and by SetDefault.
        /// </summary>
        public const float DefaultSize = 5f;

        // Facing of the camera in the scene plane.
        public static Vector2 Angle => Camera.main != null ? (Vector2)Camera.main.transform.right : Vector2.right;

        public Vector2 Offset { get; set; }

        // Whether the camera follows the player's figure (events take it over for their shots)
        public bool FollowHorizontal { get; private set; } = true;
        public bool FollowVertical { get; private set; } = true;
        public void CancelFollowHorizontal() => FollowHorizontal = false;
        public void CancelFollowVertical() => FollowVertical = false;
        public void SetFollowHorizontal() => FollowHorizontal = true;
        public void SetFollowVertical() => FollowVertical = true;
        /// <summary>
        /// The main camera's transform, or null when there is no main camera.
        /// </summary>
        public Transform transform => Camera.main != null ? Camera.main.transform : null;

        /// <summary>
        /// SpotManager keeps the sector as an int. It is cast to SectorID here, and the switch
        /// methods cast it back.
        /// </summary>
        public SectorID CurrentSector => (SectorID)SpotManager.Instance.CurrentSector;

        public void SwitchSectorInstant(SectorID sectorID) => SpotManager.Instance.ChangeSector((int)sectorID);

        public async UniTask SwitchSectorWithOutLineUI(SectorID sectorID) => await SpotManager.Instance.MoveSector((int)sectorID);

        public Tween Zoom(float size = DefaultSize, float duration = 0.5f)
        {
            var camera = Camera.main;
            // Without a main camera this returns null, so callers get no tween to chain on.
            if (camera == null) return null;
            // Tweens from the current size, e.g. from 5 to 3 over 0.5 s.
            return DOTween.To(() => camera.orthographicSize, value => camera.orthographicSize = value, size, duration);
        }

        // The house view: the caller's settings for it (callers that want the default pass c => c.SetDefault())
        public void SetHouseCamera(Action<CameraController> setup) => setup?.Invoke(this);

        public void SetDefault()
        {
            Offset = Vector2.zero;
            SetFollowHorizontal();
            SetFollowVertical();
            if (Camera.main != null) Camera.main.orthographicSize = DefaultSize;
        }

        // Leaves the house view once the scene is ready: the camera goes to the target and zooms to size over the duration
        public async UniTask TransitFromHouse(Transform target, float duration, float size, Action onStart, UniTask ready, Action onComplete)
        {
            onStart?.Invoke();
            await ready;
            var camera = Camera.main;
            // The camera keeps its own z, so only its x and y follow the target.
            if (camera != null && target != null) camera.transform.position = new Vector3(target.position.x, target.position.y, camera.transform.position.z);
            // The tween is not awaited. The delay of the same duration waits for it instead.
            Zoom(size, duration);
            await UniTask.Delay(TimeSpan.FromSeconds(duration));
            onComplete?.Invoke();
        }

        public Tween TimedShake(float duration = 0.3f, float strength = 0.2f, Action onComplete = null)
        {
            var camera = Camera.main;
            if (camera == null)
            {
                // Without a camera, onComplete still runs at once, so a caller waiting on it
                // carries on.
                onComplete?.Invoke();
                return null;
            }
            return camera.transform.DOShakePosition(duration, strength).OnComplete(() => onComplete?.Invoke());
        }
    }
}
