using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // The objects a stage manager has spawned and not yet taken back
    public class ActiveObjects
    {
        public readonly List<GameObject> Objects = new();

        public void Add(GameObject go) => Objects.Add(go);

        public void DespawnAll()
        {
            foreach (var go in Objects) if (go != null) Object.Destroy(go);
            Objects.Clear();
        }
    }
}
