/*
 * Darkens the play scene to black over the given seconds through the loading UI's fade image.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia;

namespace Tuning.Character.Enemy
{
    // Fades the map (the play scene) out to black behind the loading UI
    public class MapHelper
    {
        public static MapHelper Instance { get; } = new();

        public bool IsFadedOut { get; private set; }

        public async UniTask FadeOut(float duration)
        {
            // Set before awaiting, so it already reads true during the fade.
            IsFadedOut = true;
            // Without a fade loading UI it just waits the same duration, keeping the caller's
            // timing.
            if (SceneChangerContainer.Instance != null && SceneChangerContainer.Instance._loadingUI is FadeLoadingUI ui)
            {
                ui._mainPanel.SetActive(true);
                await ui._fadeImage.DOFade(1f, duration).AsyncWaitForCompletion();
            }
            else await Waiter.Second(duration);
        }
    }
}
