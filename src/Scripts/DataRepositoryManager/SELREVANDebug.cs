/*
 * Log writes only while Enabled is true; LogError always writes.
 */
using UnityEngine;

namespace Obmelia
{
    // Log helper of the repository code.
    public static class SELREVANDebug
    {
        /// <summary>
        /// False by default, so Log stays silent until something sets this.
        /// </summary>
        public static bool Enabled = false;

        public static void Log(object message)
        {
            if (Enabled) Debug.Log(message);
        }

        public static void LogError(object message) => Debug.LogError(message);
    }
}
