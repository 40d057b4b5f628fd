// Stand-in for Unity's player loop and Time: one frame per Tick, time advanced by a fixed step.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeSinceLevelLoad => time - LevelLoadTime;
        internal static float LevelLoadTime;
        /// <summary>
        /// Equals time here, whereas Unity's fixedTime moves in fixedDeltaTime steps.
        /// </summary>
        public static float fixedTime => time;
        public static float fixedUnscaledTime => unscaledTime;
        /// <summary>
        /// No smoothing here: it is deltaTime itself, unlike Unity's smoothed value.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        /// <summary>
        /// Equals unscaledTime, which grows by Step on each Tick, whereas Unity reads the real
        /// clock since startup.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static double timeAsDouble => time;
        public static double realtimeSinceStartupAsDouble => unscaledTime;
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get => FrameLoop.Step; set => FrameLoop.Step = value; }
        /// <summary>
        /// Only stored: Tick never clamps deltaTime to it, as Unity does.
        /// </summary>
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        /// <summary>
        /// Always false here, even inside FixedUpdate, where Unity returns true.
        /// </summary>
        public static bool inFixedTimeStep => false;
    }

    public static class FrameLoop
    {
        public static float Step = 1f / 60f;
        public static event Action Updated;
        public static event Action LateUpdated;
        public static event Action Resetting;
        public static bool InTick { get; private set; }

        internal static readonly List<Coroutine> s_coroutines = new();
        internal sealed class Invocation { public MonoBehaviour Owner; public MethodInfo Method; public float At, Repeat; }
        internal static readonly List<Invocation> s_invokes = new();
        static readonly List<(Object obj, float at)> s_destroys = new();
        static readonly List<Action> s_nextFrame = new();

        internal static void ScheduleDestroy(Object obj, float t) => s_destroys.Add((obj, Time.time + Math.Max(0, t)));
        internal static void NextFrame(Action a) => s_nextFrame.Add(a);

        // Stands in for Unity's main-thread SynchronizationContext: posts run in the next Tick, errors are logged.
        sealed class MainThreadContext : SynchronizationContext
        {
            internal readonly Queue<(SendOrPostCallback d, object s)> Posted = new();
            public override void Post(SendOrPostCallback d, object state) { lock (Posted) Posted.Enqueue((d, state)); }
            public override void Send(SendOrPostCallback d, object state) => d(state);
            public override SynchronizationContext CreateCopy() => this;
            internal void Run()
            {
                (SendOrPostCallback d, object s)[] due;
                lock (Posted) { due = Posted.ToArray(); Posted.Clear(); }
                foreach (var (d, s) in due) try { d(s); } catch (Exception ex) { Debug.LogException(ex); }
            }
        }
        static readonly MainThreadContext s_context = new();
        public static void InstallContext() { if (SynchronizationContext.Current != s_context) SynchronizationContext.SetSynchronizationContext(s_context); }

        public static void Tick()
        {
            InstallContext();
            InTick = true;
            try
            {
                Time.frameCount++;
                Time.unscaledDeltaTime = Step;
                Time.unscaledTime += Step;
                Time.deltaTime = Step * Time.timeScale;
                Time.time += Time.deltaTime;

                s_context.Run();
                if (s_nextFrame.Count > 0) { var a = s_nextFrame.ToArray(); s_nextFrame.Clear(); foreach (var x in a) MonoBehaviour.Safe(x, null); }
                var live = MonoBehaviour.s_live.ToArray();
                foreach (var mb in live) if (!mb._started && mb._awoken && mb.isActiveAndEnabled) mb.RunStart(); // the cheap flags first
                // FixedUpdate runs exactly once per Tick here, whereas Unity runs it zero or more
                // times per frame to keep pace with fixedDeltaTime.
                foreach (var mb in live) if (mb._started && mb._fixedUpdate != null && mb.isActiveAndEnabled) mb.RunFixedUpdate();
                foreach (var mb in live) if (mb._started && mb._update != null && mb.isActiveAndEnabled) mb.RunUpdate();
                RunInvokes();
                foreach (var co in s_coroutines.ToArray())
                    if (!co.Done && co.StartFrame != Time.frameCount && co.Owner && co.Owner.gameObject.activeInHierarchy) co.Step();
                s_coroutines.RemoveAll(c => c.Done || !c.Owner);
                Raise(Updated);
                foreach (var mb in live) if (mb._started && mb._lateUpdate != null && mb.isActiveAndEnabled) mb.RunLateUpdate();
                Raise(LateUpdated);
                ProcessDestroys();
                Ticked?.Invoke();
            }
            finally { InTick = false; }
        }
        // Engine-internal hooks run at the end of each frame (audio, animators, input roll-over, scene loading).
        internal static event Action Ticked;

        static void Raise(Action a)
        {
            if (a == null) return;
            foreach (Action h in a.GetInvocationList()) MonoBehaviour.Safe(h, null);
        }

        static void RunInvokes()
        {
            foreach (var inv in s_invokes.ToArray())
            {
                if (Time.time < inv.At || !s_invokes.Contains(inv)) continue;
                if (inv.Repeat > 0) inv.At += inv.Repeat; else s_invokes.Remove(inv);
                if (inv.Owner && inv.Owner.isActiveAndEnabled) inv.Owner.Call(inv.Method);
                else if (!inv.Owner) s_invokes.Remove(inv);
            }
        }

        static void ProcessDestroys()
        {
            for (int guard = 0; guard < 8 && s_destroys.Count > 0; guard++)
            {
                var due = s_destroys.Where(d => d.at <= Time.time).ToList();
                if (due.Count == 0) break;
                s_destroys.RemoveAll(d => d.at <= Time.time);
                foreach (var d in due) Object.DestroyImmediate(d.obj);
            }
        }

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Tick(); }
        public static void RunSeconds(float s)
        {
            float end = Time.unscaledTime + s - Step * 0.001f;
            while (Time.unscaledTime < end) Tick();
        }
        public static bool RunUntil(Func<bool> cond, float maxSeconds = 60)
        {
            float end = Time.unscaledTime + maxSeconds;
            while (!cond())
            {
                if (Time.unscaledTime >= end) return false;
                Tick();
            }
            return true;
        }

        public static void Reset()
        {
            foreach (var go in GameObject.s_all.ToArray()) if (go.transform._parent == null) Object.DestroyImmediate(go);
            Raise(Resetting);
            GameObject.s_all.Clear();
            MonoBehaviour.s_live.Clear();
            s_coroutines.Clear(); s_invokes.Clear(); s_destroys.Clear(); s_nextFrame.Clear();
            lock (s_context.Posted) s_context.Posted.Clear();
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = Time.LevelLoadTime = 0;
            Time.frameCount = 0; Time.timeScale = 1f;
            Random.InitState(12345);
            ResetHooks?.Invoke();
        }
        internal static event Action ResetHooks;

        // Host side: Application.Quit / window events.
        internal static void SendQuit() { foreach (var mb in MonoBehaviour.s_live.ToArray()) if (mb) mb.RunQuit(); }
        public static void SendPause(bool paused) { foreach (var mb in MonoBehaviour.s_live.ToArray()) if (mb && mb.isActiveAndEnabled) mb.RunPause(paused); }
        public static void SendFocus(bool focus) { foreach (var mb in MonoBehaviour.s_live.ToArray()) if (mb && mb.isActiveAndEnabled) mb.RunFocus(focus); }
    }
}
