/*
 * Counts each transition in PlayCount and keeps IsPlaying true for a 500 millisecond delay.
 */
using Cysharp.Threading.Tasks;

namespace ADV
{
    // The tape-noise transition of the flashback scenes
    public static class VhsEffect
    {
        public static int PlayCount;
        public static bool IsPlaying { get; private set; }

        public static async UniTask PlayAsync()
        {
            PlayCount++;
            IsPlaying = true;
            await UniTask.Delay(500);
            IsPlaying = false;
        }
    }
}
