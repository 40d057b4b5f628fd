using UnityEngine;

namespace Obmelia.PlayScene.Home.TakaneRoom
{
    // A heroine standing in her room: she takes her place at the standing point.
    public class HomeRoomCharacter : MonoBehaviour
    {
        public Transform StandingTransform { get; set; }

        public void Init()
        {
            if (StandingTransform != null) transform.position = StandingTransform.position;
        }
    }
}
