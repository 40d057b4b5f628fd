using System;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Event
{
    public static class Utils
    {
        // Waits that many seconds of game time
        public static UniTask WaitForSeconds(float seconds) => UniTask.Delay(TimeSpan.FromSeconds(seconds));
    }
}
