// Stand-in for UniTask (Cysharp.Threading.Tasks): single-threaded tasks resumed by UnityEngine.FrameLoop.Updated.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using Cysharp.Threading.Tasks.CompilerServices;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    public enum UniTaskStatus { Pending, Succeeded, Faulted, Canceled }
    public enum PlayerLoopTiming { Initialization, EarlyUpdate, FixedUpdate, PreUpdate, Update, PreLateUpdate, PostLateUpdate, TimeUpdate, LastUpdate }
    public enum DelayType { DeltaTime, UnscaledDeltaTime, Realtime }

    // The completion source behind a pending UniTask; continuations run synchronously when it completes.
    // A fault nobody awaits (or forgets) by the next frame is logged, as UniTask reports unobserved exceptions.
    internal class UniTaskPromise
    {
        public UniTaskStatus Status;
        ExceptionDispatchInfo _error;
        Action _continuation;
        bool _observed;
        public Exception Error { get { _observed = true; return _error?.SourceException; } }

        public bool TrySetResult() => Finish(UniTaskStatus.Succeeded, null);
        public bool TrySetCanceled(CancellationToken ct = default) => Finish(UniTaskStatus.Canceled, ExceptionDispatchInfo.Capture(new OperationCanceledException(ct)));
        public bool TrySetException(Exception e) =>
            Finish(e is OperationCanceledException ? UniTaskStatus.Canceled : UniTaskStatus.Faulted, ExceptionDispatchInfo.Capture(e));

        bool Finish(UniTaskStatus s, ExceptionDispatchInfo e)
        {
            if (Status != UniTaskStatus.Pending) return false;
            Status = s; _error = e;
            var c = _continuation; _continuation = null;
            if (c == null && s == UniTaskStatus.Faulted)
                UniTaskLoop.Add(() => { if (!_observed) Debug.LogException(_error.SourceException); return true; });
            c?.Invoke();
            return true;
        }

        public void OnCompleted(Action c) { _observed = true; if (Status != UniTaskStatus.Pending) c(); else _continuation += c; }
        public void ThrowIfFailed() { _observed = true; if (Status == UniTaskStatus.Faulted || Status == UniTaskStatus.Canceled) _error.Throw(); }

        // Completes `to` the way this promise completed.
        public void CopyTo(UniTaskPromise to)
        {
            if (Status == UniTaskStatus.Succeeded) to.TrySetResult(); else to.TrySetException(Error);
        }
    }

    internal sealed class UniTaskPromise<T> : UniTaskPromise
    {
        public T Result;
        public bool TrySetResult(T r) { if (Status != UniTaskStatus.Pending) return false; Result = r; return TrySetResult(); }
    }

    // Waits polled once per frame on FrameLoop.Updated; cleared on FrameLoop.Resetting.
    internal static class UniTaskLoop
    {
        static List<Func<bool>> s_items = new(), s_running = new();
        internal static int Epoch; // bumped on reset: callbacks registered before it are ignored
        static UniTaskLoop()
        {
            FrameLoop.Updated += Run;
            FrameLoop.Resetting += () => { s_items.Clear(); Epoch++; };
        }

        internal static void Add(Func<bool> f) => s_items.Add(f);

        static void Run()
        {
            (s_running, s_items) = (s_items, s_running);
            foreach (var f in s_running)
            {
                bool done;
                try { done = f(); } catch (Exception e) { Debug.LogException(e); done = true; }
                if (!done) s_items.Add(f);
            }
            s_running.Clear();
        }

        // A task completed by the loop once `done` is true (or canceled by `ct`).
        internal static UniTask Wait(Func<bool> done, CancellationToken ct)
        {
            if (ct.IsCancellationRequested) return UniTask.FromCanceled(ct);
            var p = new UniTaskPromise();
            Add(() =>
            {
                if (ct.IsCancellationRequested) { p.TrySetCanceled(ct); return true; }
                bool d;
                try { d = done(); } catch (Exception e) { p.TrySetException(e); return true; }
                if (d) p.TrySetResult();
                return d;
            });
            return new UniTask(p);
        }

        internal static float Now(bool unscaled) => unscaled ? Time.unscaledTime : Time.time;
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
    public readonly partial struct UniTask
    {
        internal readonly UniTaskPromise promise;
        internal UniTask(UniTaskPromise p) { promise = p; }

        public UniTaskStatus Status => promise?.Status ?? UniTaskStatus.Succeeded;
        public Awaiter GetAwaiter() => new(promise);
        // a task here can be awaited more than once already
        public UniTask Preserve() => this;

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            readonly UniTaskPromise _p;
            internal Awaiter(UniTaskPromise p) { _p = p; }
            public bool IsCompleted => _p == null || _p.Status != UniTaskStatus.Pending;
            public void GetResult() => _p?.ThrowIfFailed();
            public void OnCompleted(Action c) => _p.OnCompleted(c);
            public void UnsafeOnCompleted(Action c) => _p.OnCompleted(c);
        }

        public static readonly UniTask CompletedTask = default;
        public static UniTask<T> FromResult<T>(T value) => new(value);
        public static UniTask FromCanceled(CancellationToken ct = default) { var p = new UniTaskPromise(); p.TrySetCanceled(ct); return new UniTask(p); }

        /// <summary>
        /// delayTiming and cancelImmediately are ignored, so the wait is polled once per frame and
        /// a canceled token is seen only at the next poll, whereas UniTask runs at the chosen
        /// player-loop timing and, with cancelImmediately, cancels as soon as the token fires.
        /// </summary>
        public static UniTask Delay(int millisecondsDelay, bool ignoreTimeScale = false, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update, CancellationToken cancellationToken = default, bool cancelImmediately = false)
            => Seconds(millisecondsDelay / 1000f, ignoreTimeScale, cancellationToken);
        public static UniTask Delay(TimeSpan delayTimeSpan, bool ignoreTimeScale = false, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update, CancellationToken cancellationToken = default, bool cancelImmediately = false)
            => Seconds((float)delayTimeSpan.TotalSeconds, ignoreTimeScale, cancellationToken);
        /// <summary>
        /// Realtime is read from Time.unscaledTime here, the same as UnscaledDeltaTime, whereas
        /// UniTask measures Realtime with a stopwatch.
        /// </summary>
        public static UniTask Delay(int millisecondsDelay, DelayType delayType, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update, CancellationToken cancellationToken = default, bool cancelImmediately = false)
            => Seconds(millisecondsDelay / 1000f, delayType != DelayType.DeltaTime, cancellationToken);
        public static UniTask Delay(TimeSpan delayTimeSpan, DelayType delayType, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update, CancellationToken cancellationToken = default, bool cancelImmediately = false)
            => Seconds((float)delayTimeSpan.TotalSeconds, delayType != DelayType.DeltaTime, cancellationToken);
        public static UniTask WaitForSeconds(float duration, bool ignoreTimeScale = false, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update, CancellationToken cancellationToken = default, bool cancelImmediately = false)
            => Seconds(duration, ignoreTimeScale, cancellationToken);

        static UniTask Seconds(float s, bool unscaled, CancellationToken ct)
        {
            float end = UniTaskLoop.Now(unscaled) + s;
            return UniTaskLoop.Wait(() => UniTaskLoop.Now(unscaled) + 1e-4f >= end, ct);
        }

        public static UniTask DelayFrame(int delayFrameCount, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update, CancellationToken cancellationToken = default, bool cancelImmediately = false)
        {
            int end = Time.frameCount + delayFrameCount;
            return UniTaskLoop.Wait(() => Time.frameCount >= end, cancellationToken);
        }
        public static UniTask NextFrame(PlayerLoopTiming timing = PlayerLoopTiming.Update, CancellationToken cancellationToken = default, bool cancelImmediately = false) => DelayFrame(1, timing, cancellationToken);
        public static UniTask NextFrame(CancellationToken cancellationToken, bool cancelImmediately = false) => DelayFrame(1, PlayerLoopTiming.Update, cancellationToken);
        public static UniTask Yield(PlayerLoopTiming timing = PlayerLoopTiming.Update, CancellationToken cancellationToken = default, bool cancelImmediately = false) => UniTaskLoop.Wait(() => true, cancellationToken);
        public static UniTask Yield(CancellationToken cancellationToken, bool cancelImmediately = false) => UniTaskLoop.Wait(() => true, cancellationToken);
        public static UniTask WaitForEndOfFrame(CancellationToken cancellationToken = default) => UniTaskLoop.Wait(() => true, cancellationToken);
        public static UniTask SwitchToMainThread(CancellationToken cancellationToken = default) => cancellationToken.IsCancellationRequested ? FromCanceled(cancellationToken) : CompletedTask;

        /// <summary>
        /// timing and cancelImmediately are ignored, so the predicate is checked once per frame on
        /// the loop's poll rather than at the chosen player-loop timing.
        /// </summary>
        public static UniTask WaitUntil(Func<bool> predicate, PlayerLoopTiming timing = PlayerLoopTiming.Update, CancellationToken cancellationToken = default, bool cancelImmediately = false)
            => UniTaskLoop.Wait(predicate, cancellationToken);
        public static UniTask WaitWhile(Func<bool> predicate, PlayerLoopTiming timing = PlayerLoopTiming.Update, CancellationToken cancellationToken = default, bool cancelImmediately = false)
            => UniTaskLoop.Wait(() => !predicate(), cancellationToken);

        public static UniTask<U> WaitUntilValueChanged<T, U>(T target, Func<T, U> monitorFunction, PlayerLoopTiming monitorTiming = PlayerLoopTiming.Update,
            IEqualityComparer<U> equalityComparer = null, CancellationToken cancellationToken = default, bool cancelImmediately = false) where T : class
        {
            var cmp = equalityComparer ?? EqualityComparer<U>.Default;
            return WaitValue(monitorFunction(target), monitorFunction, target, cmp, cancellationToken);
        }

        static async UniTask<U> WaitValue<T, U>(U first, Func<T, U> f, T target, IEqualityComparer<U> cmp, CancellationToken ct) where T : class
        {
            U now = first;
            await UniTaskLoop.Wait(() =>
            {
                if (target is UnityEngine.Object o && o == null) throw new OperationCanceledException();
                now = f(target);
                return !cmp.Equals(first, now);
            }, ct);
            return now;
        }

        public static UniTask WhenAll(params UniTask[] tasks) => WhenAll((IEnumerable<UniTask>)tasks);
        public static UniTask WhenAll(IEnumerable<UniTask> tasks)
        {
            var list = new List<UniTask>(tasks);
            var p = new UniTaskPromise();
            int left = list.Count + 1;
            void Done(UniTask t)
            {
                if (t.Status != UniTaskStatus.Succeeded) t.promise.CopyTo(p);
                else if (--left == 0) p.TrySetResult();
            }
            foreach (var t in list) { var c = t; if (t.promise == null) Done(c); else t.promise.OnCompleted(() => Done(c)); }
            Done(CompletedTask);
            return new UniTask(p);
        }

        public static UniTask<int> WhenAny(params UniTask[] tasks)
        {
            var p = new UniTaskPromise<int>();
            for (int i = 0; i < tasks.Length && p.Status == UniTaskStatus.Pending; i++)
            {
                int idx = i; var t = tasks[i];
                if (t.promise == null) p.TrySetResult(idx);
                else t.promise.OnCompleted(() => { if (t.Status == UniTaskStatus.Succeeded) p.TrySetResult(idx); else t.promise.CopyTo(p); });
            }
            return new UniTask<int>(p);
        }

        public static UniTask Create(Func<UniTask> factory) => factory();
        public static UniTask<T> Create<T>(Func<UniTask<T>> factory) => factory();
        public static void Void(Func<UniTaskVoid> asyncAction) => asyncAction();
        public static UnityEngine.Events.UnityAction UnityAction(Func<UniTaskVoid> asyncAction) => () => asyncAction();
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder<>))]
    public readonly struct UniTask<T>
    {
        internal readonly UniTaskPromise<T> promise;
        readonly T _result;
        public UniTask(T result) { _result = result; promise = null; }
        internal UniTask(UniTaskPromise<T> p) { promise = p; _result = default; }

        public UniTaskStatus Status => promise?.Status ?? UniTaskStatus.Succeeded;
        public Awaiter GetAwaiter() => new(this);
        public static implicit operator UniTask(UniTask<T> t) => new(t.promise);

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            readonly UniTask<T> _t;
            internal Awaiter(UniTask<T> t) { _t = t; }
            public bool IsCompleted => _t.promise == null || _t.promise.Status != UniTaskStatus.Pending;
            public T GetResult() { if (_t.promise == null) return _t._result; _t.promise.ThrowIfFailed(); return _t.promise.Result; }
            public void OnCompleted(Action c) => _t.promise.OnCompleted(c);
            public void UnsafeOnCompleted(Action c) => _t.promise.OnCompleted(c);
        }
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskVoidMethodBuilder))]
    public readonly struct UniTaskVoid
    {
        public void Forget() { }
    }

    /// <summary>
    /// Only TrySetResult is offered here, whereas UniTask's completion source also has
    /// TrySetException and TrySetCanceled.
    /// </summary>
    public class UniTaskCompletionSource
    {
        internal readonly UniTaskPromise p = new();
        public UniTask Task => new(p);
        public bool TrySetResult() => p.TrySetResult();
    }

    public static class UniTaskExtensions
    {
        public static void Forget(this UniTask task)
        {
            var p = task.promise;
            p?.OnCompleted(() => { if (p.Status == UniTaskStatus.Faulted) Debug.LogException(p.Error); });
        }
        public static void Forget<T>(this UniTask<T> task) => ((UniTask)task).Forget();

        public static async UniTask ContinueWith(this UniTask task, Action continuationFunction) { await task; continuationFunction(); }
        public static async UniTask ContinueWith(this UniTask task, Func<UniTask> continuationFunction) { await task; await continuationFunction(); }
        public static async UniTask<T> ContinueWith<T>(this UniTask task, Func<T> continuationFunction) { await task; return continuationFunction(); }
        public static async UniTask<T> ContinueWith<T>(this UniTask task, Func<UniTask<T>> continuationFunction) { await task; return await continuationFunction(); }
        public static async UniTask ContinueWith<T>(this UniTask<T> task, Action<T> continuationFunction) => continuationFunction(await task);
        public static async UniTask ContinueWith<T>(this UniTask<T> task, Func<T, UniTask> continuationFunction) => await continuationFunction(await task);
        public static async UniTask<TR> ContinueWith<T, TR>(this UniTask<T> task, Func<T, TR> continuationFunction) => continuationFunction(await task);
        public static async UniTask<TR> ContinueWith<T, TR>(this UniTask<T> task, Func<T, UniTask<TR>> continuationFunction) => await continuationFunction(await task);

        public static UniTask AttachExternalCancellation(this UniTask task, CancellationToken cancellationToken)
        {
            if (!cancellationToken.CanBeCanceled || task.Status != UniTaskStatus.Pending) return task;
            if (cancellationToken.IsCancellationRequested) return UniTask.FromCanceled(cancellationToken);
            var p = new UniTaskPromise();
            int epoch = UniTaskLoop.Epoch;
            var reg = cancellationToken.Register(() => { if (epoch == UniTaskLoop.Epoch) p.TrySetCanceled(cancellationToken); });
            task.promise.OnCompleted(() => { reg.Dispose(); task.promise.CopyTo(p); });
            return new UniTask(p);
        }
        public static async UniTask<T> AttachExternalCancellation<T>(this UniTask<T> task, CancellationToken cancellationToken)
        {
            await ((UniTask)task).AttachExternalCancellation(cancellationToken);
            return task.GetAwaiter().GetResult();
        }

        public static async UniTask<bool> SuppressCancellationThrow(this UniTask task)
        {
            try { await task; return false; } catch (OperationCanceledException) { return true; }
        }
        public static async UniTask<(bool IsCanceled, T Result)> SuppressCancellationThrow<T>(this UniTask<T> task)
        {
            try { return (false, await task); } catch (OperationCanceledException) { return (true, default); }
        }
    }

    public static class UnityAsyncExtensions
    {
        public static UniTask.Awaiter GetAwaiter(this AsyncOperation asyncOperation) => asyncOperation.ToUniTask().GetAwaiter();
        /// <summary>
        /// progress is never reported and timing is ignored, whereas UniTask reports the
        /// operation's progress each frame at that timing.
        /// </summary>
        public static UniTask ToUniTask(this AsyncOperation asyncOperation, IProgress<float> progress = null, PlayerLoopTiming timing = PlayerLoopTiming.Update, CancellationToken cancellationToken = default)
        {
            if (asyncOperation.isDone) return UniTask.CompletedTask;
            var p = new UniTaskPromise();
            asyncOperation.completed += _ => p.TrySetResult();
            return cancellationToken.CanBeCanceled ? new UniTask(p).AttachExternalCancellation(cancellationToken) : new UniTask(p);
        }
    }

    public static class UniTaskCancellationExtensions
    {
        public static CancellationToken GetCancellationTokenOnDestroy(this MonoBehaviour monoBehaviour) => monoBehaviour.destroyCancellationToken;
        public static CancellationToken GetCancellationTokenOnDestroy(this Component component) => component.gameObject.GetCancellationTokenOnDestroy();
        public static CancellationToken GetCancellationTokenOnDestroy(this GameObject gameObject)
        {
            var t = gameObject.GetComponent<Triggers.AsyncDestroyTrigger>();
            if (t == null) t = gameObject.AddComponent<Triggers.AsyncDestroyTrigger>();
            return t.CancellationToken;
        }
    }

    public static class CancellationTokenSourceExtensions
    {
        public static IDisposable CancelAfterSlim(this CancellationTokenSource cts, int millisecondsDelay, DelayType delayType = DelayType.DeltaTime, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update)
            => cts.CancelAfterSlim(TimeSpan.FromMilliseconds(millisecondsDelay), delayType, delayTiming);
        public static IDisposable CancelAfterSlim(this CancellationTokenSource cts, TimeSpan delayTimeSpan, DelayType delayType = DelayType.DeltaTime, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update)
        {
            var timer = new CancelTimer();
            bool unscaled = delayType != DelayType.DeltaTime;
            float end = UniTaskLoop.Now(unscaled) + (float)delayTimeSpan.TotalSeconds;
            UniTaskLoop.Add(() =>
            {
                if (timer.Disposed) return true;
                if (UniTaskLoop.Now(unscaled) + 1e-4f < end) return false;
                try { cts.Cancel(); } catch (ObjectDisposedException) { }
                return true;
            });
            return timer;
        }
        sealed class CancelTimer : IDisposable { public bool Disposed; public void Dispose() => Disposed = true; }
    }
}

namespace Cysharp.Threading.Tasks.Triggers
{
    // Gives any GameObject a token canceled when it is destroyed.
    [DisallowMultipleComponent]
    public sealed class AsyncDestroyTrigger : MonoBehaviour
    {
        public CancellationToken CancellationToken => destroyCancellationToken;
    }
}

namespace Cysharp.Threading.Tasks.Linq
{
    // The game imports this namespace; none of its async-enumerable operators are called.
    public static class UniTaskAsyncEnumerable { }
}

namespace Cysharp.Threading.Tasks.CompilerServices
{
    public struct AsyncUniTaskMethodBuilder
    {
        UniTaskPromise _promise;
        Action _next;
        public static AsyncUniTaskMethodBuilder Create() => default;
        public UniTask Task => new(_promise);
        public void Start<TSM>(ref TSM sm) where TSM : IAsyncStateMachine => sm.MoveNext();
        public void SetStateMachine(IAsyncStateMachine sm) => _next ??= sm.MoveNext;
        public void SetResult() => _promise?.TrySetResult();
        public void SetException(Exception e) => (_promise ??= new UniTaskPromise()).TrySetException(e);
        public void AwaitOnCompleted<TA, TSM>(ref TA awaiter, ref TSM sm) where TA : INotifyCompletion where TSM : IAsyncStateMachine
            => awaiter.OnCompleted(Hook(ref sm));
        public void AwaitUnsafeOnCompleted<TA, TSM>(ref TA awaiter, ref TSM sm) where TA : ICriticalNotifyCompletion where TSM : IAsyncStateMachine
            => awaiter.UnsafeOnCompleted(Hook(ref sm));
        Action Hook<TSM>(ref TSM sm) where TSM : IAsyncStateMachine
        {
            if (_next != null) return _next;
            _promise ??= new UniTaskPromise();
            IAsyncStateMachine box = sm;
            _next = box.MoveNext;
            box.SetStateMachine(box);
            return _next;
        }
    }

    public struct AsyncUniTaskMethodBuilder<T>
    {
        UniTaskPromise<T> _promise;
        Action _next;
        T _result;
        public static AsyncUniTaskMethodBuilder<T> Create() => default;
        public UniTask<T> Task => _promise != null ? new UniTask<T>(_promise) : new UniTask<T>(_result);
        public void Start<TSM>(ref TSM sm) where TSM : IAsyncStateMachine => sm.MoveNext();
        public void SetStateMachine(IAsyncStateMachine sm) => _next ??= sm.MoveNext;
        public void SetResult(T result) { if (_promise != null) _promise.TrySetResult(result); else _result = result; }
        public void SetException(Exception e) => (_promise ??= new UniTaskPromise<T>()).TrySetException(e);
        public void AwaitOnCompleted<TA, TSM>(ref TA awaiter, ref TSM sm) where TA : INotifyCompletion where TSM : IAsyncStateMachine
            => awaiter.OnCompleted(Hook(ref sm));
        public void AwaitUnsafeOnCompleted<TA, TSM>(ref TA awaiter, ref TSM sm) where TA : ICriticalNotifyCompletion where TSM : IAsyncStateMachine
            => awaiter.UnsafeOnCompleted(Hook(ref sm));
        Action Hook<TSM>(ref TSM sm) where TSM : IAsyncStateMachine
        {
            if (_next != null) return _next;
            _promise ??= new UniTaskPromise<T>();
            IAsyncStateMachine box = sm;
            _next = box.MoveNext;
            box.SetStateMachine(box);
            return _next;
        }
    }

    // async UniTaskVoid: fire and forget; exceptions other than cancellation go to Debug.LogException.
    public struct AsyncUniTaskVoidMethodBuilder
    {
        Action _next;
        public static AsyncUniTaskVoidMethodBuilder Create() => default;
        public UniTaskVoid Task => default;
        public void Start<TSM>(ref TSM sm) where TSM : IAsyncStateMachine => sm.MoveNext();
        public void SetStateMachine(IAsyncStateMachine sm) => _next ??= sm.MoveNext;
        public void SetResult() { }
        public void SetException(Exception e) { if (e is not OperationCanceledException) Debug.LogException(e); }
        public void AwaitOnCompleted<TA, TSM>(ref TA awaiter, ref TSM sm) where TA : INotifyCompletion where TSM : IAsyncStateMachine
            => awaiter.OnCompleted(Hook(ref sm));
        public void AwaitUnsafeOnCompleted<TA, TSM>(ref TA awaiter, ref TSM sm) where TA : ICriticalNotifyCompletion where TSM : IAsyncStateMachine
            => awaiter.UnsafeOnCompleted(Hook(ref sm));
        Action Hook<TSM>(ref TSM sm) where TSM : IAsyncStateMachine
        {
            if (_next != null) return _next;
            IAsyncStateMachine box = sm;
            _next = box.MoveNext;
            box.SetStateMachine(box);
            return _next;
        }
    }
}
