using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // The scene's addressable objects by name (spawn points ...): found in the loaded scene when asked for
    public class AddressableManager
    {
        public static AddressableManager Instance { get; } = new();

        public Objects ObjectList { get; } = new();

        public class Objects
        {
            public Object this[string name] => GameObject.Find(name) is { } go ? go.transform : null;
        }
    }
}
