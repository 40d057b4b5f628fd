/*
 * Adds zoom and pan-limit settings to a ProCamera2D through extension methods. The settings live
 * on a TalvirioCameraState component, which is added to the camera's object the first time State
 * asks for it. Setting a limit records where the camera is at that moment. Every LateUpdate then
 * clamps the transform so it cannot pass that position on the limited side.
 */
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // Whether the camera's own zoom (scroll) is enabled
    public enum TalvirioCameraZoomBehavior
    {
        Off,
        On,
    }

    // A side the camera may not pan past
    public enum TalvirioCameraPanLimit
    {
        Up,
        Down,
        Left,
        Right,
    }

    public static class TalvirioCameraExtensions
    {
        public static void SetZoomBehavior(this ProCamera2D camera, TalvirioCameraZoomBehavior behavior) => State(camera).ZoomBehavior = behavior;

        // The camera stays where it is on that side until the limit is unset
        public static void SetPanLimit(this ProCamera2D camera, TalvirioCameraPanLimit limit)
        {
            var state = State(camera);
            // HashSet.Add is false for a limit that is already set, so setting it again keeps the
            // first recorded position.
            if (state.PanLimits.Add(limit))
                state.LimitPositions[limit] = camera.transform.position;
        }

        /// <summary>
        /// The recorded position stays in LimitPositions but is ignored once the limit leaves
        /// PanLimits.
        /// </summary>
        public static void UnsetPanLimit(this ProCamera2D camera, TalvirioCameraPanLimit limit) => State(camera).PanLimits.Remove(limit);

        public static TalvirioCameraState State(ProCamera2D camera)
        {
            var state = camera.GetComponent<TalvirioCameraState>();
            if (state == null) state = camera.gameObject.AddComponent<TalvirioCameraState>();
            return state;
        }
    }

    // Zoom switch and pan limits of a ProCamera2D, applied after it moved
    public class TalvirioCameraState : MonoBehaviour
    {
        public TalvirioCameraZoomBehavior ZoomBehavior = TalvirioCameraZoomBehavior.On;
        public readonly HashSet<TalvirioCameraPanLimit> PanLimits = new();
        public readonly Dictionary<TalvirioCameraPanLimit, Vector3> LimitPositions = new();

        public void LateUpdate()
        {
            var position = transform.position;
            foreach (var limit in PanLimits)
            {
                var at = LimitPositions[limit];
                switch (limit)
                {
                    // Right keeps x at or below the recorded x: with a recorded 5, a camera at 7
                    // goes to 5 and a camera at 3 stays at 3. Left, Up and Down mirror this.
                    case TalvirioCameraPanLimit.Right: position.x = Mathf.Min(position.x, at.x); break;
                    case TalvirioCameraPanLimit.Left: position.x = Mathf.Max(position.x, at.x); break;
                    case TalvirioCameraPanLimit.Up: position.y = Mathf.Min(position.y, at.y); break;
                    case TalvirioCameraPanLimit.Down: position.y = Mathf.Max(position.y, at.y); break;
                }
            }
            transform.position = position;
        }
    }
}
