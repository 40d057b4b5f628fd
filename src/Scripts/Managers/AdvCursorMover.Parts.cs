using UnityEngine;

namespace Obmelia
{
    public partial class AdvCursorMover
    {
        // Each engine frame: the camera moves inside its boundary as the cursor moves across the screen
        public void FollowCursor()
        {
            if (_watchPoint == null || _proCamera2D == null || Screen.width <= 0 || Screen.height <= 0)
                return;

            _cursorPosition = Input.mousePosition;
            float tx = Mathf.Clamp01(_cursorPosition.x / Screen.width);
            float ty = Mathf.Clamp01(_cursorPosition.y / Screen.height);
            transform.localPosition = new Vector3(
                _originalCameraPosition.x + Mathf.Lerp(_boundary.left, _boundary.right, tx),
                _originalCameraPosition.y + Mathf.Lerp(_boundary.bottom, _boundary.top, ty),
                transform.localPosition.z);
        }
    }
}
