using UnityEngine;

namespace Obmelia
{
    // Builds the debug tools once, in debug builds only.
    public class DebugManager : Singleton<DebugManager>
    {
        public bool IsBuilt { get; private set; }

        public void Build()
        {
            if (IsBuilt || !Debug.isDebugBuild) return;
            IsBuilt = true;
            Debug.Log("[DebugManager] Build");
        }
    }
}
