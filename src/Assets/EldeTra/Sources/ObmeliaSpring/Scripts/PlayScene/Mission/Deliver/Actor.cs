using UnityEngine;

namespace Obmelia.PlayScene.Mission.Deliver
{
    // A character standing in a spot for a mission scene
    public class Actor : MonoBehaviour
    {
        public CharacterID CharacterID;
        public SpotID SpotID;
        public readonly ActorAnimation animation = new();
    }
}
