using System;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Home.Kitchen
{
    // Fades the screen out around a sequence (e.g. a mini-game started from a kitchen object) and back in.
    public class GlobalFadeManager
    {
        public static GlobalFadeManager Instance { get; } = new();

        public bool IsFadedOut { get; private set; }

        // Runs the sequence behind the fade; its answer is returned (false when a sequence already runs).
        public async UniTask<bool> StartSequence(Func<UniTask<bool>> sequence)
        {
            if (IsFadedOut) return false;
            IsFadedOut = true;
            try { return await sequence(); }
            finally { IsFadedOut = false; }
        }

        public void StartFadeIn(Action onFadeIn)
        {
            IsFadedOut = false;
            onFadeIn?.Invoke();
        }
    }
}
