/*
 * Hooks this component into the Utage engine's update, scenario-end and background-load events. It
 * also records the ProCamera2D camera's starting position so that position can be restored.
 * OnEnable subscribes at once, or after boot while the engine is still loading, and OnDisable and
 * OnDestroy undo the subscriptions. Update picks up the camera once ProCamera2D reports it is
 * initialized. A new background restores the recorded position, and scenario end disables the
 * component, which in turn unsubscribes it.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Obmelia
{ 
    // カーソル移動に合わせて Sprite カメラを移動させる
    public partial class AdvCursorMover : MonoBehaviour
    {
        public                  Utage.AdvEngine                 engine;
        [SerializeField] public Transform                       _watchPoint; // 監視ポイント
        [SerializeField] public BoundaryPos                     _boundary; // 背景の境界の情報
        public                  Com.LuisPedroFonseca.ProCamera2D.ProCamera2D               _proCamera2D;
        public                  Com.LuisPedroFonseca.ProCamera2D.ProCamera2DNumericBoundaries _numericBoundaries;
        
        public Vector2 _cursorPosition; // カーソルのスクリーン座標系での位置
        public Vector2 _originalCameraPosition; // カメラの元の位置

        /// <summary>
        /// Looks the engine up on first use and caches it. While the lookup result is null, every
        /// access searches again.
        /// </summary>
        public Utage.AdvEngine Engine => engine ??= Utage.AdvEngine.FindInstance();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void OnEnable()
        {
            if (Engine.IsWaitBootLoading)
            {
                // OnBoot is assigned rather than added to, so this replaces any handler already
                // stored there.
                Engine.OnBoot                = () =>
                {
                    Engine.OnUpdated              += FollowCursor;
                    Engine.OnEndScenario          += DisableOnScenarioEnd;
                    Engine.PageCtrl.OnStartLoadBg += ResetCameraPosition;
                };
            }
            else
            {
                Engine.OnUpdated              += FollowCursor;
                Engine.OnEndScenario          += DisableOnScenarioEnd;
                Engine.PageCtrl.OnStartLoadBg += ResetCameraPosition;
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void OnDisable()
        {
            ResetSetting();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void OnDestroy()
        {
            ResetSetting();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void ResetSetting()
        {
            // Skips teardown when no engine can be found, so disabling or destroying the component
            // does nothing in that case.
            if (Engine != null)
            {
                Engine.OnUpdated              -= FollowCursor;
                Engine.OnEndScenario          -= DisableOnScenarioEnd;
                Engine.PageCtrl.OnStartLoadBg -= ResetCameraPosition;
            }
        }

        // カメラスクリプトがまだ読み込まれていない可能性があるので Sprite カメラは Update で取る
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Update()
        {
            // Runs only once: after _proCamera2D is set this check fails, so the original position
            // is taken only on the first frame the camera is initialized.
            if (_proCamera2D == null && Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.IsInitialized)
            {
                _proCamera2D = Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance;

                _numericBoundaries = _proCamera2D.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DNumericBoundaries>();

                if (_numericBoundaries != null)
                {
                    _originalCameraPosition = _numericBoundaries.transform.localPosition;
                }
                else
                {
                    _originalCameraPosition = _proCamera2D.GetComponent<Camera>().transform.localPosition;
                }
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void ResetCameraPosition()
        {
            if (_watchPoint == null)
                return;

            if (_proCamera2D == null)
                return;
            
            _boundary = default;
            // Moves this component's own transform back to the recorded position and clears the
            // boundary data. It returns early while the watch point or the camera is still
            // missing.
            transform.localPosition = _originalCameraPosition;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void DisableOnScenarioEnd()
        {
            if (_watchPoint == null)
                return;

            // Disabling triggers OnDisable, which removes all three engine subscriptions.
            this.enabled = false;
        }
    }
}
