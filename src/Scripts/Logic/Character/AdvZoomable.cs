/*
 * Runs a ProCamera2D zoom inside a Utage engine scene. While _zoomStarted is set, each Update
 * eases the camera's target frame size toward _zoomAmount and clamps it between _initialCamSize
 * plus the two zoom limits. Follow smoothness is cached in OnEnable and zeroed while the zoom
 * target holds still. It is written back when the target changes, or when the component is
 * disabled or destroyed. If the engine reports IsWaitBooting during a zoom, the boot is cancelled.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Utage;

namespace Obmelia
{
    public partial class AdvZoomable : MonoBehaviour
    {
        [SerializeField]public float _zoomSpeed = 64;
        [SerializeField][Range(0, 2)] public float _zoomSmoothness = 0;
        [SerializeField]public float _zoomDuration = 0.0001f;
        [SerializeField]public float _maxZoomInAmount = 0.75f;
        [SerializeField]public float _maxZoomOutAmount = 1.5f;
        
        public AdvEngine engine;
        public ProCamera2D _proCamera2D;
        public float _initialCamSize;
        public bool _onMaxZoom;
        public bool _onMinZoom;
        public float _zoomAmount;
        public bool _zoomStarted;
        public float _origFollowSmoothnessX;
        public float _origFollowSmoothnessY;
        public float _prevZoomAmount;
        /// <summary>
        /// SmoothDamp's velocity state, passed by ref so easing carries over from one frame to the
        /// next.
        /// </summary>
        public float _zoomVelocity;

        public AdvEngine Engine
        {
            get
            {
                
                return engine;
            }
        }
        
        public void OnEnable() {
            // An axis that is not followed is cached as 0, so RestoreFollowSmoothness later writes
            // 0 to that axis.
            _origFollowSmoothnessX = _proCamera2D.FollowHorizontal ? _proCamera2D.HorizontalFollowSmoothness : 0;
            _origFollowSmoothnessY = _proCamera2D.FollowVertical ? _proCamera2D.VerticalFollowSmoothness : 0;
            _onMaxZoom = false;
            _onMinZoom = false;
        }
        
        public void OnDisable() {
            RestoreFollowSmoothness();
        }
        
        public void OnDestroy() {
            RestoreFollowSmoothness();
        }

        public void ResetSetting()
        {
            ZoomOut();
            // Runs after ZoomOut to re-cache the camera's follow smoothness and clear both limit
            // flags.
            OnEnable();
            _zoomStarted = false;
        }
        
        public void Update()
        {
            if( _proCamera2D == null )
                return;



            if( _zoomStarted ) {
                UpdateCurrentFollowSmoothness();
                
                if( Engine.IsWaitBooting ) {
                    CancelZoom();
                }
            }
        }
        
        public void UpdateCurrentFollowSmoothness()
        {
            // Follow smoothness is zeroed only on frames where _zoomAmount is unchanged since the
            // previous frame. A new target restores the cached values. The flags set in this block
            // are overwritten by the clamp checks below.
            if( _prevZoomAmount != _zoomAmount ) {
                _prevZoomAmount = _zoomAmount;
                RestoreFollowSmoothness();
                _onMaxZoom = false;
                _onMinZoom = false;
            } else {
                _proCamera2D.HorizontalFollowSmoothness = 0;
                _proCamera2D.VerticalFollowSmoothness = 0;
                _onMaxZoom = true;
                _onMinZoom = true;
            }
            // _zoomDuration is the smooth time and _zoomSpeed caps the rate of change.
            _proCamera2D.CameraTargetFrameSize = Mathf.SmoothDamp( _proCamera2D.CameraTargetFrameSize, _zoomAmount, ref _zoomVelocity, _zoomDuration, _zoomSpeed, Time.deltaTime );
            
            // Both limits are offsets added to _initialCamSize. With a size of 5 and the defaults,
            // the frame size stays within 5.75 to 6.5, and the matching flag is set at each edge.
            if( _proCamera2D.CameraTargetFrameSize <= _initialCamSize + _maxZoomInAmount ) {
                _proCamera2D.CameraTargetFrameSize = _initialCamSize + _maxZoomInAmount;
              
                _onMaxZoom = true;
            } else {
           
                _onMaxZoom = false;
            }
            
            if( _proCamera2D.CameraTargetFrameSize >= _initialCamSize + _maxZoomOutAmount ) {
                _proCamera2D.CameraTargetFrameSize = _initialCamSize + _maxZoomOutAmount;
         
                _onMinZoom = true;
            } else {
    
                _onMinZoom = false;
            }
        }

        public void CancelZoom() {
            // Acts on the engine's BootManager, not on the camera.
            engine.BootManager.CancelBoot();
        }
        
        public void RestoreFollowSmoothness() {
            _proCamera2D.HorizontalFollowSmoothness = _origFollowSmoothnessX;
            _proCamera2D.VerticalFollowSmoothness = _origFollowSmoothnessY;
        }
    }
}
