using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene
{
    // The player's pointer: what the mouse does this frame and which cursor mode the scene is in.
    public class PlayerController : Singleton<PlayerController>
    {
        public enum CursorMode { Select, Move, Drag }

        public class PointerInput
        {
            public bool IsPointUp => UnityEngine.Input.GetMouseButtonUp(0);
            public float ScrollY => UnityEngine.Input.mouseScrollDelta.y;
            // Where the pointer is in the scene (world units)
            public Vector3 PointPosition => Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition);

            // Over a window (e.g. the heroine portrait) instead of the scene.
            public bool IsCursorInPortrait => EventSystem.current != null && EventSystem.current.IsPointerOverGameObject();
        }

        public static PlayerController I => Instance;

        public PointerInput PlayerInput { get; } = new();

        public CursorMode Mode { get; set; } = CursorMode.Select;

        public void CursorModeSelect() => Mode = CursorMode.Select;
        public void CursorModeMove() => Mode = CursorMode.Move;
        public void CursorModeDrag() => Mode = CursorMode.Drag;
    }
}
