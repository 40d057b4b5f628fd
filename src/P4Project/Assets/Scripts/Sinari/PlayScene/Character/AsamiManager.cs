using UnityEngine;

namespace Obmelia.PlayScene
{
    // Holds the objects that belong to Asami on the map (the story rooms she keeps after her stories)
    public class AsamiManager : MonoBehaviour
    {
    }
}
