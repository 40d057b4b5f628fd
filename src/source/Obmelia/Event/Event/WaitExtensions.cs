using System;
using Cysharp.Threading.Tasks;

namespace Utility
{
    public static class WaitExtensions
    {
        // 3.Wfs(): waits that many seconds of game time
        public static UniTask Wfs(this int seconds) => UniTask.Delay(TimeSpan.FromSeconds(seconds));
    }
}
