/*
 * Plays and stops event music on the play scene's BGM source, keeping the track number in Current,
 * which is 0 once stopped.
 */
using System.Threading;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene;
using UnityEngine;

namespace ADV
{
    // The event scenes' music: tracks by number (the clip named after it), faded on the play scene's BGM source
    public static class BGM
    {
        public static int Current;

        public static void Play(int id, int fadeMs, bool loop, string group)
        {
            Current = id;
            // fadeMs is in milliseconds and the manager takes seconds, so 1500 becomes 1.5.
            BGMManager.Instance.Play(new AudioClip { name = id.ToString() }, fadeMs / 1000f);
            BGMManager.Instance.Source.loop = loop;
        }

        public static UniTask Stop(float duration) => Stop(duration, CancellationToken.None);

        public static async UniTask Stop(float duration, CancellationToken ct)
        {
            await FadeOut(duration).AttachExternalCancellation(ct);
            // Set only after the fade finishes, so a cancelled wait leaves Current as it was.
            Current = 0;
        }

        public static async UniTask FadeOut(float duration)
        {
            var source = BGMManager.Instance.Source;
            // Stops earlier tweens targeted at the source, so two fades never drive the volume
            // together.
            DOTween.Kill(source);
            await DOTween.To(() => source.volume, v => source.volume = v, 0f, duration).SetTarget(source).AsyncWaitForCompletion();
            source.Stop();
        }
    }
}
