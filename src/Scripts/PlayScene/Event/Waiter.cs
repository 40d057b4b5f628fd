using System;
using Cysharp.Threading.Tasks;

namespace Tuning.Character.Enemy
{
    // Waits on the frame loop's clock
    public static class Waiter
    {
        public static UniTask Second(float seconds) => UniTask.Delay(TimeSpan.FromSeconds(seconds));
    }
}
