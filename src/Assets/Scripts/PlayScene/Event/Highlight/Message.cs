using System;
using System.Linq;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Event
{
    // The event's lines in the dialogue window, one after the other as the player clicks; lines asked for while
    // others are shown wait for them
    public static class Message
    {
        /// <summary>
        /// The last batch in the chain; every new batch waits for it to finish.
        /// </summary>
        static UniTask _shown = UniTask.CompletedTask;

        // A new play scene starts with no lines waiting
        public static void Reset() => _shown = UniTask.CompletedTask;

        /// <summary>
        /// Preserve lets this task be awaited both by the next batch and by the caller. A plain
        /// UniTask may be awaited only once.
        /// </summary>
        public static UniTask Show(string[] lines) => _shown = ShowAfter(_shown, lines).Preserve();

        static async UniTask ShowAfter(UniTask previous, string[] lines)
        {
            // A cancelled earlier batch does not stop later ones. Other exceptions still pass on.
            try { await previous; } catch (OperationCanceledException) { }
            // An empty array shows nothing. Every line is shown without a speaker name.
            if (CommonUIManager.Instance != null && lines.Length > 0)
                await CommonUIManager.Instance.StartDialogue(lines.Select(line => new DialogueData(string.Empty, line)).ToList());
        }

        public static void MessagesShow(bool isGallery, string[] lines) => Show(lines).Forget();

        // onStart when the first line shows, onEnd once the last one is read
        public static void MessagesShow(Action onStart, Action onEnd, string[] lines)
        {
            onStart?.Invoke();
            // onEnd waits for this batch, which itself waits for every earlier batch.
            Show(lines).ContinueWith(() => onEnd?.Invoke()).Forget();
        }
    }
}
