using UnityEngine;

namespace Obmelia.PlayScene
{
    // The player's figure on the town map, with the plant it carries
    public class TownCharacter : MonoBehaviour
    {
        public Plant _pickedUpPlant;
    }
}
