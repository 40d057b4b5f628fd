/*
 * Moves a ProCamera2D camera in response to the pointer by switching pan limits and numeric
 * boundaries. Each frame, Update copies the pointer position into _cursorPosition and calls
 * MoveCamera, unless the pointer is over a portrait. ResetSetting does the same once on enable and
 * on destroy, and uses the watch point's position instead when one is assigned. MoveCamera
 * compares the cursor with the rectangle from MoveThreshHold, sets or clears a pan limit for each
 * side, then shifts the serialized boundary by the camera's offset from its target. Zoom behavior
 * is switched off in ResetSetting and back on when the component is disabled.
 */
using System.Runtime.CompilerServices;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public class CursorMoverObject : MonoBehaviour
    {
        [SerializeField]
        public Transform _watchPoint = default;
        [SerializeField]
        public Vector2 _moveThreshHold = default;
        [SerializeField]
        public BoundaryPos _boundary = default;

        public ProCamera2D _proCamera2D = default;
        public ProCamera2DNumericBoundaries _numericBoundaries = default;
        public Vector2 _cursorPosition = default;
        public Vector2 _originalCameraPosition = default;

        /// <summary>
        /// Recomputed on every access from the camera's current size, its aspect and its offset
        /// from the ProCamera2D target. The rectangle is twice the visible area and centred on that
        /// offset: with orthographicSize 5, aspect 16:9 and zero offset, height is 10 and width
        /// about 17.78, giving min (-17.78, -10) and max (17.78, 10).
        /// </summary>
        public (Vector2 xThreshMin, Vector2 xThreshMax) MoveThreshHold
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Camera camera = GetComponent<Camera>();
                float height = camera.orthographicSize * 2f;
                float width = height * camera.aspect;
    
                float offsetX = this.transform.position.x - _proCamera2D.TargetX;
                float offsetY = this.transform.position.y - _proCamera2D.TargetY;
                const float parallaxValue = 2f;
                
                Vector2 startValue = new Vector2(offsetX - width / 2f * parallaxValue, offsetY - height / 2f * parallaxValue);
                Vector2 endValue = new Vector2(offsetX + width / 2f * parallaxValue, offsetY + height / 2f * parallaxValue);
    
                return (startValue, endValue);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            // Both components are fetched here before ResetSetting uses them, so MoveCamera
            // depends on OnEnable having run.
            _proCamera2D = GetComponent<ProCamera2D>();
            _numericBoundaries = GetComponent<ProCamera2DNumericBoundaries>();

            ResetSetting();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDisable()
        {
            // Hands zooming back to ProCamera2D, undoing the Off set in ResetSetting.
            _proCamera2D.SetZoomBehavior(TalvirioCameraZoomBehavior.On);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            ResetSetting();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetSetting()
        {
            _proCamera2D.SetZoomBehavior(TalvirioCameraZoomBehavior.Off);

            // An assigned watch point takes priority over the pointer for this first placement.
            _cursorPosition = _watchPoint ? (Vector2)_watchPoint.position : new Vector2(PlayerController.I.PlayerInput.PointPosition.x, PlayerController.I.PlayerInput.PointPosition.y);

            MoveCamera();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            // While the pointer is over a portrait, the last cursor position is kept and the
            // camera is not updated.
            if(PlayerController.I.PlayerInput.IsCursorInPortrait)
                return;

            _cursorPosition = new Vector2(PlayerController.I.PlayerInput.PointPosition.x, PlayerController.I.PlayerInput.PointPosition.y);

            MoveCamera();
        }

        /// <summary>
        /// Each side is handled on its own. For Right, a cursor past the max sets the limit, a
        /// cursor inside [min, max] clears it, and a cursor below the min leaves it unchanged
        /// because neither branch matches. Up mirrors this on y, and Left and Down do the same
        /// against the min.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MoveCamera()
        {
            // PanLimit
            if(_cursorPosition.x > MoveThreshHold.xThreshMax.x)
                _proCamera2D.SetPanLimit(TalvirioCameraPanLimit.Right);
            else if(MoveThreshHold.xThreshMin.x <= _cursorPosition.x && _cursorPosition.x <= MoveThreshHold.xThreshMax.x)
                _proCamera2D.UnsetPanLimit(TalvirioCameraPanLimit.Right);

            if(_cursorPosition.y > MoveThreshHold.xThreshMax.y)
                _proCamera2D.SetPanLimit(TalvirioCameraPanLimit.Up);
            else if(MoveThreshHold.xThreshMin.y <= _cursorPosition.y && _cursorPosition.y <= MoveThreshHold.xThreshMax.y)
                _proCamera2D.UnsetPanLimit(TalvirioCameraPanLimit.Up);
            

            if(_cursorPosition.x < MoveThreshHold.xThreshMin.x)
                _proCamera2D.SetPanLimit(TalvirioCameraPanLimit.Left);
            else if(MoveThreshHold.xThreshMin.x <= _cursorPosition.x && _cursorPosition.x <= MoveThreshHold.xThreshMax.x)
                _proCamera2D.UnsetPanLimit(TalvirioCameraPanLimit.Left);

            if(_cursorPosition.y < MoveThreshHold.xThreshMin.y)
                _proCamera2D.SetPanLimit(TalvirioCameraPanLimit.Down);
            else if(MoveThreshHold.xThreshMin.y <= _cursorPosition.y && _cursorPosition.y <= MoveThreshHold.xThreshMax.y)
                _proCamera2D.UnsetPanLimit(TalvirioCameraPanLimit.Down);

            // BoundaryPos
            Vector2 cameraDistance = new Vector2(this.transform.position.x - _proCamera2D.TargetX, this.transform.position.y - _proCamera2D.TargetY);

            // With numeric boundaries off, every target is pushed to a float extreme, which leaves
            // the camera unbounded. With them on, a left boundary of -20 and a camera 3 units
            // right of its target give -17.
            _numericBoundaries.TargetLeftBoundary = _numericBoundaries.UseNumericBoundaries ? _boundary.left + cameraDistance.x : float.MinValue;
            _numericBoundaries.TargetRightBoundary = _numericBoundaries.UseNumericBoundaries ? _boundary.right + cameraDistance.x : float.MaxValue;
            _numericBoundaries.TargetTopBoundary = _numericBoundaries.UseNumericBoundaries ? _boundary.top + cameraDistance.y : float.MaxValue;
            _numericBoundaries.TargetBottomBoundary = _numericBoundaries.UseNumericBoundaries ? _boundary.bottom + cameraDistance.y : float.MinValue;

            // Records where the camera stands after this pass; the conversion to Vector2 keeps
            // only x and y.
            _originalCameraPosition = transform.position;
        }
    }
}
