using UnityEngine;

namespace Obmelia.PlayScene.MioHome
{
    // The player's figure in Mio's home: stands at a set point of the room it leads into
    public class LeadBehaviorKit : MonoBehaviour
    {
        [SerializeField] public GameObject DefaultIndicator;
        public Transform MovePoint;
        public Sector Sector;

        public Transform Transform => transform;

        public void MoveSector(Sector sector)
        {
            Sector = sector;
            if (MovePoint != null) transform.position = MovePoint.position;
        }
    }
}
