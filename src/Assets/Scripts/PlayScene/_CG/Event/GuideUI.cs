using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;

namespace Obmelia.GameSystem
{
    // The guide window of the CG events: its lines (shown as notices, kept in order), its explanation panel and its fade
    public static class GuideUI
    {
        /// <summary>
        /// Lines in the order they were shown; nothing here clears them.
        /// </summary>
        public static readonly List<string> Lines = new();
        public static bool IsOpen;
        public static object Explanation;

        public static async UniTask Open()
        {
            IsOpen = true;
            await UniTask.NextFrame();
        }

        // The explanation panel (null: the event's default one)
        public static async UniTask ShowExplanation(object explanation)
        {
            Explanation = explanation;
            await UniTask.NextFrame();
        }

        public static async UniTask ShowLine(string text, bool wait, bool log)
        {
            Lines.Add(text);
            CommonUIManager.Instance?.ShowNotice(text);
            if (log) LogUiManager.Instance.Add(text);
            // With wait, this holds for 60 frames (one second at 60 fps). Without it, one frame.
            await UniTask.DelayFrame(wait ? 60 : 1);
        }

        // Fades the window out
        public static async UniTask FadeOut(float seconds)
        {
            await UniTask.Delay(System.TimeSpan.FromSeconds(seconds));
            // IsOpen clears only after the whole delay.
            IsOpen = false;
        }
    }
}
