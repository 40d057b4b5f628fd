using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // The background effects of the events: confirming clears (stops) the playing particle effects a moment later
    public class BackgroundMiscPlayer
    {
        /// <summary>
        /// How long confirming waits before the effects stop.
        /// </summary>
        public const int ClearDelayMilliseconds = 100;
        public static readonly BackgroundMiscPlayer Instance = new();

        /// <summary>
        /// Not awaited, so the caller continues while the 100 ms delay runs.
        /// </summary>
        public void DConfirm() => ClearAsync().Forget();

        static async UniTask ClearAsync()
        {
            await UniTask.Delay(ClearDelayMilliseconds);
            // Stops every active ParticleSystem in the loaded scenes, not only the event's own.
            // Stop leaves their GameObjects active.
            foreach (var effect in Object.FindObjectsOfType<ParticleSystem>()) effect.Stop();
        }
    }
}
