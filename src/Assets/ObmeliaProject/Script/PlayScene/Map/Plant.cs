using UnityEngine;

namespace Obmelia.PlayScene
{
    // A plant carried by the town map's figure; it follows the figure when it moves
    public class Plant : MonoBehaviour
    {
        public Transform _carrier;

        public void PlantFollow()
        {
            if (_carrier != null) transform.position = _carrier.position;
        }
    }
}
