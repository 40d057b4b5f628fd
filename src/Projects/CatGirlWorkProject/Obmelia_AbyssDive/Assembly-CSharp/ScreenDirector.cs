/*
 * Holds the screen-wide effect components that the title and scenario handlers reach through
 * ScreenDirector's fields. ScreenEffector runs its fades and image screen as awaitable DOTween
 * tweens, LoadingScreen swaps between two cursor objects, and JumpScriptManager only records the
 * mode entered and whether the scenario title is on, completing at once.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia
{
    // Screen-wide effects of the title and scenario scenes: fades, the logo image screen and the loading cursor.
    public class ScreenDirector : MonoBehaviour
    {
        [SerializeField] public ScreenEffector screenEffector;
        [SerializeField] public LoadingScreen loadingScreen;
        [SerializeField] public float originFadeTime = 0.5f;
    }

    /// <summary>
    /// Owns a full-screen CanvasGroup used as a fade cover, plus an image that is active only while
    /// RunImageScreen runs.
    /// </summary>
    public class ScreenEffector : MonoBehaviour
    {
        [SerializeField] public CanvasGroup _fadeGroup;
        [SerializeField] public Image _imageScreen;

        public async UniTask ScreenFadeIn(float duration)
        {
            // Starts fully covered, so the fade-in always runs from opaque even if an earlier fade
            // stopped partway.
            _fadeGroup.alpha = 1f;
            await _fadeGroup.DOFade(0f, duration).AsyncWaitForCompletion();
        }

        public async UniTask ScreenFadeOut(float duration)
        {
            // Fades from whatever alpha the cover has now, so finishing a half-done fade still
            // takes the whole duration.
            await _fadeGroup.DOFade(1f, duration).AsyncWaitForCompletion();
        }

        // Shows the image screen, fading its alpha from `from` to `to` percent over `duration` seconds
        public async UniTask RunImageScreen(int from, int to, float duration)
        {
            _imageScreen.gameObject.SetActive(true);
            // Percent becomes alpha: from 100 and to 0 fades the image from opaque to invisible,
            // and the white tint leaves the sprite's own colors unchanged.
            _imageScreen.color = new Color(1f, 1f, 1f, from / 100f);
            await _imageScreen.DOFade(to / 100f, duration).AsyncWaitForCompletion();
            _imageScreen.gameObject.SetActive(false);
        }
    }

    public class LoadingScreen : MonoBehaviour
    {
        [SerializeField] public GameObject _loadingCursor;
        [SerializeField] public GameObject _defaultCursor;

        public void SwitchCursorImage(bool isLoading)
        {
            // Exactly one of the two cursor objects is active after each call.
            _loadingCursor.SetActive(isLoading);
            _defaultCursor.SetActive(!isLoading);
        }
    }

    // The title's extra modes; each mode's content comes from another project, so entering one only records it.
    public class JumpScriptManager : MonoBehaviour
    {
        public string CurrentMode { get; private set; }
        public bool IsScenarioTitleOn { get; private set; }

        public UniTask DigerMain() => Enter(nameof(DigerMain));
        public UniTask TutorialMain() => Enter(nameof(TutorialMain));
        public UniTask ExtraMain() => Enter(nameof(ExtraMain));
        public UniTask EndlessMain() => Enter(nameof(EndlessMain));
        public UniTask PlatformerMain() => Enter(nameof(PlatformerMain));

        public UniTask ScenarioTitleOn()
        {
            IsScenarioTitleOn = true;
            return UniTask.CompletedTask;
        }

        UniTask Enter(string mode)
        {
            CurrentMode = mode;
            Debug.Log($"[JumpScriptManager] {mode}");
            return UniTask.CompletedTask;
        }
    }
}
