using UnityEngine;

namespace Score
{
    // The shrine spot's controller: it makes the player's marker jump to the sector entered.
    public class ShrineController : MonoBehaviour
    {
        public JumpController JumpController { get; } = new();
    }
}
