using Cysharp.Threading.Tasks;

namespace ADV
{
    // Fades the event camera to black and back
    public static class CameraFade
    {
        public static float Alpha;

        /// <summary>
        /// There is no gradual change: Alpha jumps after a fixed 300 ms.
        /// </summary>
        public static async UniTask BlackAnime() { await UniTask.Delay(300); Alpha = 1f; }

        public static async UniTask ClearAnime() { await UniTask.Delay(300); Alpha = 0f; }
    }
}
