// Stand-in for DOTween's async waits (DOTweenModuleUnityVersion) and UniTask's DOTween extensions: awaits completed on the frame loop.
using System.Threading;
using Cysharp.Threading.Tasks;
using DG.Tweening;

namespace DG.Tweening
{
    /// <summary>
    /// Both waits return UniTask here, while DOTween's own AsyncWaitForCompletion and
    /// AsyncWaitForKill return System.Threading.Tasks.Task.
    /// </summary>
    public static class DOTweenModuleUnityVersion
    {
        // Awaitable that completes (synchronously, on the frame loop) when the tween completes or is killed.
        public static UniTask AsyncWaitForCompletion(this Tween t) => TweenWait.For(t, false, TweenCancelBehaviour.Kill, default);
        public static UniTask AsyncWaitForKill(this Tween t) => TweenWait.For(t, true, TweenCancelBehaviour.Kill, default);
    }

    internal static class TweenWait
    {
        internal static UniTask For(Tween t, bool killOnly, TweenCancelBehaviour onCancel, CancellationToken ct)
        {
            // A null tween gives an already completed task here, unlike UniTask's ToUniTask, which
            // throws ArgumentNullException for a null tween.
            if (t == null || !t.active || (!killOnly && t.completed)) return UniTask.CompletedTask;
            var p = new UniTaskPromise();
            CancellationTokenRegistration reg = default;
            System.Action<bool> w = null;
            w = killed =>
            {
                if (!killed && killOnly) return;
                t.watchers -= w; reg.Dispose(); p.TrySetResult();
            };
            t.watchers += w;
            int epoch = UniTaskLoop.Epoch;
            if (ct.CanBeCanceled) reg = ct.Register(() =>
            {
                t.watchers -= w;
                if (epoch != UniTaskLoop.Epoch) return;
                switch (onCancel)
                {
                    case TweenCancelBehaviour.Kill: case TweenCancelBehaviour.KillAndCancelAwait: t.DoKill(false); break;
                    case TweenCancelBehaviour.KillWithCompleteCallback: case TweenCancelBehaviour.KillWithCompleteCallbackAndCancelAwait: t.DoKill(true); break;
                    case TweenCancelBehaviour.Complete: case TweenCancelBehaviour.CompleteAndCancelAwait: t.DoComplete(false); break;
                    case TweenCancelBehaviour.CompleteWithSequenceCallback: case TweenCancelBehaviour.CompleteWithSequenceCallbackAndCancelAwait: t.DoComplete(true); break;
                }
                if (onCancel >= TweenCancelBehaviour.CancelAwait) p.TrySetCanceled(ct); else p.TrySetResult();
            });
            return new UniTask(p);
        }
    }
}

namespace Cysharp.Threading.Tasks
{
    public enum TweenCancelBehaviour
    {
        Kill, KillWithCompleteCallback, Complete, CompleteWithSequenceCallback,
        CancelAwait, KillAndCancelAwait, KillWithCompleteCallbackAndCancelAwait, CompleteAndCancelAwait, CompleteWithSequenceCallbackAndCancelAwait
    }

    public static class DOTweenAsyncExtensions
    {
        public static UniTask.Awaiter GetAwaiter(this Tween tween) => tween.ToUniTask().GetAwaiter();
        public static UniTask ToUniTask(this Tween tween, TweenCancelBehaviour tweenCancelBehaviour = TweenCancelBehaviour.Kill, CancellationToken cancellationToken = default)
            => TweenWait.For(tween, false, tweenCancelBehaviour, cancellationToken);
        public static UniTask WithCancellation(this Tween tween, CancellationToken cancellationToken) => tween.ToUniTask(TweenCancelBehaviour.Kill, cancellationToken);
        public static UniTask AwaitForComplete(this Tween tween, TweenCancelBehaviour tweenCancelBehaviour = TweenCancelBehaviour.Kill, CancellationToken cancellationToken = default)
            => TweenWait.For(tween, false, tweenCancelBehaviour, cancellationToken);
    }
}
