using UnityEngine;

namespace Obmelia.PlayScene.Beach
{
    // The hotel lobby's places the cutscenes lead the player to
    public class LobbyController : MonoBehaviourSingleton<LobbyController>
    {
        [System.Serializable]
        public class Place
        {
            public Transform Point;
            /// <summary>
            /// A place without a Point guides to the world origin.
            /// </summary>
            public Vector3 GuidePosition => Point != null ? Point.position : Vector3.zero;
        }

        public Place Bench = new();
    }
}
