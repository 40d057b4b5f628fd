/*
 * Zooms a ProCamera2D camera with the scroll wheel. On each scroll frame, Update adds _zoomSpeed
 * to _zoomAmount or subtracts it, and turns the amount into an orthographic size clamped between
 * _initialCamSize × (1 − _maxZoomInAmount) and _initialCamSize × (1 + _maxZoomOutAmount). When a
 * step starts from an amount of 0, or one equal to _prevZoomAmount, the camera's follow smoothness
 * is saved and replaced by _zoomSmoothness. The saved values are put back once scrolling stops,
 * and CancelZoom also zeroes the amount. ResetSetting takes the current size as the new baseline,
 * so sizes are relative to the size at the last reset.
 */
using System.Runtime.CompilerServices;
using Com.LuisPedroFonseca.ProCamera2D;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public class ZoomableObject : MonoBehaviour
    {
        [SerializeField]
        public float _zoomSpeed = 0.025f;
        [Range(0f, 2f)] 
        [SerializeField]
        public float _zoomSmoothness = 2f;
        [SerializeField]
        public float _zoomDuration = 3f;
        [SerializeField]
        public float _maxZoomInAmount = 1f;
        [SerializeField]
        public float _maxZoomOutAmount = 1f;

        public ProCamera2D _proCamera2D = default;

        /// <summary>
        /// Baseline size for all the zoom math, captured in ResetSetting.
        /// </summary>
        public float _initialCamSize = default;

        public bool _onMaxZoom = default;
        public bool _onMinZoom = default;

        /// <summary>
        /// Positive values zoom in (a smaller size) and negative values zoom out, both as fractions
        /// of _initialCamSize.
        /// </summary>
        public float _zoomAmount = default;

        /// <summary>
        /// Set by any scroll frame and cleared on pointer up; while it is set and no scroll comes
        /// in, follow smoothness is restored every frame.
        /// </summary>
        public bool _zoomStarted = default;

        public float _origFollowSmoothnessX = default;
        public float _origFollowSmoothnessY = default;

        public float _prevZoomAmount = default;
        
        public float _zoomVelocity = 0f;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            _proCamera2D = GetComponent<ProCamera2D>();

            ResetSetting();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDisable()
        {
            // Hands zooming back to ProCamera2D's own behavior, which ResetSetting switches off.
            _proCamera2D.SetZoomBehavior(TalvirioCameraZoomBehavior.On);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            CancelZoom();

            ResetSetting();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetSetting()
        {
            _proCamera2D.SetZoomBehavior(TalvirioCameraZoomBehavior.Off);

            _onMaxZoom = false;
            _onMinZoom = false;

            _initialCamSize = GetComponent<Camera>().orthographicSize;

            _zoomAmount = 0;
            _prevZoomAmount = 0;

            _zoomStarted = false;

            _zoomVelocity = 0f;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            // Checked before the tutorial lock, so pointer up still clears the flag while zoom
            // scrolling is locked.
            if(PlayerController.I.PlayerInput.IsPointUp)
                _zoomStarted = false;

            if(TutorialManager.I.LockZoomScroll)
                return;

            if(PlayerController.I.PlayerInput.ScrollY > 0)
            {
                _zoomStarted = true;

                // The cap is applied before the step, so the amount can sit one step past the
                // limit. With limit 1 and speed 0.025 it holds at 1.025 while scrolling in, and
                // the size clamp below absorbs the overshoot.
                if(_zoomAmount > _maxZoomInAmount)
                    _zoomAmount = _maxZoomInAmount;

                UpdateCurrentFollowSmoothness();

                _zoomAmount += _zoomSpeed;

                // startValue is the size for the previous amount and endValue the size for the new
                // one. With baseline 5 and an amount moving from 0.075 to 0.1, start is 4.625 and
                // end is 4.5. SmoothDamp with a 3-second smooth time covers only part of that gap,
                // and the result is written straight to CameraSize.
                float startValue = Mathf.Clamp(
                        _initialCamSize * (1 - _zoomAmount + _zoomSpeed), 
                        _initialCamSize * (1 - _maxZoomInAmount), 
                        _initialCamSize * (1 + _maxZoomOutAmount));

                float endValue = Mathf.Clamp(
                    _initialCamSize * (1 - _zoomAmount), 
                    _initialCamSize * (1 - _maxZoomInAmount), 
                    _initialCamSize * (1 + _maxZoomOutAmount));

                float orthoPosition = Mathf.SmoothDamp(startValue, endValue,
                    ref _zoomVelocity, _zoomDuration);

                _proCamera2D.CameraSize = orthoPosition;
            }
            else if(PlayerController.I.PlayerInput.ScrollY < 0)
            {
                _zoomStarted = true;

                // Mirror of the zoom-in cap, floored at the negative zoom-out limit.
                if(_zoomAmount < -_maxZoomOutAmount)
                    _zoomAmount = -_maxZoomOutAmount;

                UpdateCurrentFollowSmoothness();

                _zoomAmount -= _zoomSpeed;

                // Here startValue uses the amount from before the subtraction, so sizes grow. With
                // baseline 5 and the amount moving from 0 to -0.025, start is 5 and end is 5.125.
                float startValue = Mathf.Clamp(
                        _initialCamSize * (1 - _zoomAmount - _zoomSpeed), 
                        _initialCamSize * (1 - _maxZoomInAmount), 
                        _initialCamSize * (1 + _maxZoomOutAmount));

                float endValue = Mathf.Clamp(
                    _initialCamSize * (1 - _zoomAmount), 
                    _initialCamSize * (1 - _maxZoomInAmount), 
                    _initialCamSize * (1 + _maxZoomOutAmount));

                float orthoPosition = Mathf.SmoothDamp(startValue, endValue,
                    ref _zoomVelocity, _zoomDuration);

                _proCamera2D.CameraSize = orthoPosition;
            }
            else if(_zoomStarted)
                RestoreFollowSmoothness();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateCurrentFollowSmoothness()
        {
            // Saving only under this condition keeps later steps of the same zoom from storing the
            // already-swapped _zoomSmoothness as the original.
            if(_zoomAmount == 0 || _zoomAmount == _prevZoomAmount)
            {
                _origFollowSmoothnessX = _proCamera2D.FollowSmoothness.x;
                _origFollowSmoothnessY = _proCamera2D.FollowSmoothness.y;
                _proCamera2D.FollowSmoothness = new Vector2(_zoomSmoothness, _zoomSmoothness);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CancelZoom()
        {
            // Zeroing the amount lets the next zoom step capture fresh original smoothness values.
            _prevZoomAmount = 0f;
            _zoomAmount = 0f;

            RestoreFollowSmoothness();
        }

        /// <summary>
        /// Restores whatever was last saved; if nothing has been saved yet, both fields still hold
        /// their default of 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RestoreFollowSmoothness() => _proCamera2D.FollowSmoothness = new Vector2(_origFollowSmoothnessX, _origFollowSmoothnessY);
    }
}
