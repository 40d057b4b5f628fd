using UnityEngine;

namespace Obmelia.PlayScene.LightHouse.UI
{
    // The player's figure standing in the lighthouse scene
    public class PlayerBase : MonoBehaviour
    {
    }
}
