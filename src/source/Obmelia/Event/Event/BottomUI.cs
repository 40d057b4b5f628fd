using UnityEngine;

namespace Obmelia.PlayScene.LightHouse.UI
{
    // The lighthouse scene's bottom bar
    public class BottomUI : MonoBehaviour
    {
    }
}
