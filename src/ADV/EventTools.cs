/*
 * Lets event scripts wait a number of seconds as a UniTask.
 */
using Cysharp.Threading.Tasks;

namespace ADV
{
    public static class EventTools
    {
        public static UniTask Wait(float seconds) => UniTask.Delay(System.TimeSpan.FromSeconds(seconds));
    }
}
