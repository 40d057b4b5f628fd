using UnityEngine;

namespace GPM.PlayScene.Event
{
    // The lighthouse seen from afar, shown when Julia introduces the island
    public class LightHouseUI : MonoBehaviour
    {
    }
}
