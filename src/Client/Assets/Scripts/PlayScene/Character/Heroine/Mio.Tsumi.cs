/*
 * Static helpers look up the scene's Mio, inactive or not, then fade, turn or layer her, and do
 * nothing when there is none. The instance tweens bring her back to standing or lay her on her
 * side.
 */
using System.Threading;
using ADV;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // Mio's figure in the event scenes: shown and hidden with a fade, turned, walking and fainting
    public partial class Mio
    {
        /// <summary>
        /// The figure is looked up again on every call, so each helper sees the current figure.
        /// </summary>
        public static Mio MioObj => FindObjectOfType<Mio>(true);

        public static UniTask Restore(float duration = 0.5f) => MioObj is { } mio ? mio.gameObject.Restore2DAsync(duration) : UniTask.CompletedTask;

        public static UniTask Disappear(float duration = 0.5f) => MioObj is { } mio ? mio.gameObject.Disappear2DAsync(duration) : UniTask.CompletedTask;

        public static void Toward(Direct direct)
        {
            if (MioObj is not { } mio) return;
            var scale = mio.transform.localScale;
            // The sign of x decides which way she faces, and Abs keeps her size. For example, x =
            // 1.2 toward Left becomes -1.2, and -1.2 toward any other Direct becomes 1.2.
            mio.transform.localScale = new Vector3(Mathf.Abs(scale.x) * (direct == Direct.Left ? -1f : 1f), scale.y, scale.z);
        }

        public void MoveBehind()
        {
            if (TryGetComponent<SpriteRenderer>(out var renderer)) renderer.sortingOrder = -1;
        }

        // She stops walking: the step back to her standing place
        public Tween StopWalk() => transform.DOLocalMoveY(0f, 0.3f);

        public async UniTask FaintingMotion(CancellationToken ct)
        {
            await transform.DOLocalRotate(new Vector3(0f, 0f, 90f), 0.5f).AsyncWaitForCompletion();
            // Only this half-second pause after the turn listens to ct.
            await UniTask.Delay(500, cancellationToken: ct);
        }
    }
}
