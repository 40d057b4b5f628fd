using UnityEngine;

namespace Obmelia.PlayScene.Home
{
    // The home's surroundings: the window shown while a room event plays, and the mini-game opened from a room.
    public class EnvironmentManager : MonoBehaviour
    {
        public static EnvironmentManager instance;

        [SerializeField] public GameObject ActiveEventWindow;

        public EnvironmentMiniGame ActiveMiniGame { get; set; }

        public void Awake() => instance = this;
    }
}
