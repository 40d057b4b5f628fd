using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene.Beach.FishingSector
{
    // Holds the interior scenes' objects; GetScene returns one and can show it (hiding the others).
    public class HouseInteriorManager : MonoBehaviourSingleton<HouseInteriorManager>
    {
        public static HouseInteriorManager I => Instance;

        [SerializeField] public SerializedDictionary<HouseScene, GameObject> _scenes = new();

        public GameObject GetScene(HouseScene scene, bool setActive = false)
        {
            _scenes.TryGetValue(scene, out var found);
            if (setActive && found != null)
                foreach (var pair in _scenes) pair.Value.SetActive(pair.Key == scene);
            return found;
        }
    }
}
