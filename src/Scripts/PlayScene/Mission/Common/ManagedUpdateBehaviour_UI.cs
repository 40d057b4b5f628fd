using UnityEngine;

namespace Obmelia.PlayScene.UI
{
    // The frame steps UI effects run with
    public static class ManagedUpdateBehaviour_UI
    {
        public static float DeltaTime => Time.deltaTime;
        public static float LowestFrameDT => Mathf.Max(Time.deltaTime, 1f / 30f);
    }
}
