using UnityEngine;

namespace Score
{
    // Jumps the player's marker to a place; the first jump into a sector lands at once (animate false).
    public class JumpController
    {
        public Transform _jumper;
        public Vector3 Position { get; private set; }
        public int JumpCount { get; private set; }

        public void FirstJump(Vector3 position, bool animate)
        {
            Position = position;
            JumpCount++;
            if (_jumper != null) _jumper.position = position;
        }
    }
}
