using UnityEngine;

namespace Obmelia.UISystem
{
    // Where the party walks to leave a sector (the main hall) and where the elevator sets it down
    public class MoveSettings : MonoBehaviour
    {
        [SerializeField] public Transform _castleMovementDestination;
        [SerializeField] public Destination _elevatorDestination = new();

        [System.Serializable]
        public class Destination
        {
            public Transform _point;
            public int PointID;

            /// <summary>
            /// Falls back to the world origin when no point is assigned.
            /// </summary>
            public Vector3 Position => _point != null ? _point.position : Vector3.zero;
        }
    }
}
