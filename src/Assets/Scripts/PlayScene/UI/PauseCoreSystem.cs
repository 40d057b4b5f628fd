using UnityEngine;

namespace Obmelia.PlayScene
{
    // Holds the play scene's clock while the sea fishing window closes
    public class PauseCoreSystem : MonoBehaviour
    {
        public bool IsPaused;

        public void Pause() => IsPaused = true;
    }
}
