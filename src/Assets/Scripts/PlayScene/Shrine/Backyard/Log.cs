using UnityEngine;

namespace Obmelia
{
    // The game's log line.
    public static class Log
    {
        public static void Message(object message) => Debug.Log(message);
    }
}
