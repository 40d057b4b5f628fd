/*
 * Awaitable wrapper that waits the given number of frames, one by default.
 */
using Cysharp.Threading.Tasks;

namespace Obmelia.GameSystem
{
    public static class FunctionUtility
    {
        public static UniTask DelayFrame(int frames = 1) => UniTask.DelayFrame(frames);
    }
}
