using UnityEngine;

namespace Obmelia.PlayScene
{
    // Debug log tagged with a channel (e.g. "developer").
    public static class XDebug
    {
        public static void Log(object message, string channel = null) => Debug.Log(channel == null ? message : $"[{channel}] {message}");
    }
}
