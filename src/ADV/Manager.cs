/*
 * Shares the event scene's input and camera through one instance. It holds a click flag that turns
 * back on after a delay, input states read live from Unity's Input on each access, and a camera
 * target position.
 */
using System.Collections.Generic;
using System.Threading;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace ADV
{
    // The event scene's input (touches and drags) and camera
    public class Manager
    {
        public static Manager Instance { get; } = new();

        public readonly ClickRaycaster Raycaster = new();
        /// <summary>
        /// Starts with one entry, and every entry reads the same global Input.
        /// </summary>
        public readonly List<InputState> Inputs = new() { new InputState() };
        public readonly CameraControl CameraController = new();

        public class ClickRaycaster
        {
            public bool Clickable;

            // the scene takes clicks again after the delay
            public async UniTask ClickableAsync(float seconds, CancellationToken ct)
            {
                // When ct is cancelled the delay throws, and Clickable keeps its old value.
                await UniTask.Delay(System.TimeSpan.FromSeconds(seconds), cancellationToken: ct);
                Clickable = true;
            }
        }

        public class InputState
        {
            /// <summary>
            /// A drag is the left button held while the mouse moved on either axis this frame.
            /// </summary>
            public bool _isDraged => Input.GetMouseButton(0) && (Input.GetAxis("Mouse X") != 0f || Input.GetAxis("Mouse Y") != 0f);
            public bool _isTouched => Input.GetMouseButton(0);
            public Vector2 _Direction => new(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
        }

        public class CameraControl
        {
            public readonly CameraTarget Target = new();
        }

        public class CameraTarget
        {
            public Vector2 Position;
            public void SetPos(float x, float y) => Position = new Vector2(x, y);
        }
    }
}
