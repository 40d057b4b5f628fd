using UnityEngine;

namespace Obmelia.PlayScene
{
    // The player's room model; after Asami's favour story it shows her story's version of the room
    public class PlayerRoomModelController : MonoBehaviour
    {
        public static PlayerRoomModelController Instance { get; private set; }

        public bool StoryAsamiFavor100Mode;

        void Awake() => Instance = this;

        void OnDestroy()
        {
            if (Instance == this) Instance = null;
        }
    }
}
