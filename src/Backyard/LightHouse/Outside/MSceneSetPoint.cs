using UnityEngine;

namespace Obmelia.PlayScene.LightHouse.Outside
{
    // Where the player appears in the sector
    public class MSceneSetPoint : MonoBehaviour
    {
        public Transform SetPoint { get; set; }
    }
}
