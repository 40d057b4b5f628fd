using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // The player in the event scenes: whether the player may act (held while an event shows), and where the player stands (the camera's place)
    public class PlayersScene
    {
        public static readonly PlayersScene Instance = new();

        public readonly Behavior PlayersBehavior = new();
        public readonly Role PlayersRole = new();

        public class Behavior
        {
            /// <summary>
            /// Starts unlocked. Locks are not counted, so one unlock ends any number of locks.
            /// </summary>
            public bool CanControl { get; private set; } = true;

            // hold the player's control / give it back
            public void LockControl() => CanControl = false;
            public void UnlockControl() => CanControl = true;
        }

        public class Role
        {
            /// <summary>
            /// Without a main camera, this answers the origin, so distances are then measured from
            /// (0, 0).
            /// </summary>
            public Vector2 GetPosition() => Camera.main != null ? (Vector2)Camera.main.transform.position : Vector2.zero;
        }
    }
}
