// Stand-in for UnityEngine (Behaviour, MonoBehaviour, coroutines): lifecycle messages found by reflection, run by FrameLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        [NonSerialized] bool _enabled = true;
        [NonSerialized] internal bool _awoken, _enableCalled;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (gameObject == null || !gameObject.activeInHierarchy || !_awoken) return;
                if (value) { _enableCalled = true; OnBehaviourEnabled(); }
                else if (_enableCalled) { _enableCalled = false; OnBehaviourDisabled(); }
            }
        }
        public bool isActiveAndEnabled => _enabled && _gameObject != null && _gameObject.activeInHierarchy && !_destroyed;

        internal override void ResetForClone(GameObject owner) { base.ResetForClone(owner); _awoken = _enableCalled = false; }

        internal void OnActivated()
        {
            if (!_awoken) { _awoken = true; OnBehaviourAwake(); if (_destroyed || !gameObject.activeInHierarchy) return; }
            if (_enabled && !_enableCalled) { _enableCalled = true; OnBehaviourEnabled(); }
        }
        internal void OnDeactivated()
        {
            if (_enableCalled) { _enableCalled = false; OnBehaviourDisabled(); }
            OnHierarchyInactive();
        }
        internal virtual void OnBehaviourAwake() { }
        internal virtual void OnBehaviourEnabled() { }
        internal virtual void OnBehaviourDisabled() { }
        internal virtual void OnHierarchyInactive() { }
    }

    public class MonoBehaviour : Behaviour
    {
        #region Lifecycle by reflection
        sealed class Messages
        {
            public readonly MethodInfo Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy, OnApplicationQuit, OnApplicationPause, OnApplicationFocus;
            public Messages(Type type)
            {
                Awake = Find(type, "Awake"); OnEnable = Find(type, "OnEnable"); Start = Find(type, "Start");
                Update = Find(type, "Update"); LateUpdate = Find(type, "LateUpdate"); FixedUpdate = Find(type, "FixedUpdate");
                OnDisable = Find(type, "OnDisable"); OnDestroy = Find(type, "OnDestroy"); OnApplicationQuit = Find(type, "OnApplicationQuit");
                OnApplicationPause = Find(type, "OnApplicationPause", typeof(bool)); OnApplicationFocus = Find(type, "OnApplicationFocus", typeof(bool));
            }
            static MethodInfo Find(Type type, string name, params Type[] args)
            {
                for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    var mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
                    if (mi != null) return mi;
                }
                return null;
            }
        }
        static readonly Dictionary<Type, Messages> s_messages = new();
        internal static readonly List<MonoBehaviour> s_live = new();

        static Messages For(Type type)
        {
            if (!s_messages.TryGetValue(type, out var m)) s_messages[type] = m = new Messages(type);
            return m;
        }

        [NonSerialized] Messages _m;
        [NonSerialized] internal bool _started, _registered;
        [NonSerialized] internal Action _update, _lateUpdate, _fixedUpdate;
        [NonSerialized] CancellationTokenSource _destroyCts;

        internal override void ResetForClone(GameObject owner)
        {
            base.ResetForClone(owner);
            _started = _registered = false; _destroyCts = null; _m = null; _update = _lateUpdate = _fixedUpdate = null;
        }

        internal static void Register(MonoBehaviour mb)
        {
            if (mb._registered) return;
            mb._registered = true;
            mb._m = For(mb.GetType());
            mb._update = Bind(mb, mb._m.Update); mb._lateUpdate = Bind(mb, mb._m.LateUpdate); mb._fixedUpdate = Bind(mb, mb._m.FixedUpdate);
            s_live.Add(mb);
        }
        static Action Bind(MonoBehaviour mb, MethodInfo mi)
        {
            if (mi == null) return null;
            if (mi.ReturnType == typeof(void)) return (Action)mi.CreateDelegate(typeof(Action), mb);
            return () => mb.Call(mi);
        }

        internal void Call(MethodInfo mi, params object[] args)
        {
            if (mi == null) return;
            try
            {
                var r = mi.Invoke(this, args.Length == 0 ? null : args);
                if (r is IEnumerator e) StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex, this); }
        }
        internal static void Safe(Action a, Object ctx)
        {
            try { a(); } catch (Exception ex) { Debug.LogException(ex, ctx); }
        }

        internal override void OnBehaviourAwake() => Call(_m?.Awake);
        internal override void OnBehaviourEnabled() => Call(_m?.OnEnable);
        internal override void OnBehaviourDisabled() => Call(_m?.OnDisable);
        internal override void OnHierarchyInactive() => StopAllCoroutines();
        internal void RunDestroy()
        {
            if (_awoken) Call(_m?.OnDestroy);
            StopAllCoroutines(); CancelInvoke();
            _destroyCts?.Cancel();
            s_live.RemoveRef(this);
        }

        internal void RunStart() { _started = true; Call(_m.Start); }
        internal void RunUpdate() { if (_update != null) Safe(_update, this); }
        internal void RunLateUpdate() { if (_lateUpdate != null) Safe(_lateUpdate, this); }
        internal void RunFixedUpdate() { if (_fixedUpdate != null) Safe(_fixedUpdate, this); }
        internal void RunQuit() => Call(_m?.OnApplicationQuit);
        internal void RunPause(bool p) => Call(_m?.OnApplicationPause, p);
        internal void RunFocus(bool f) => Call(_m?.OnApplicationFocus, f);
        #endregion

        public CancellationToken destroyCancellationToken
        {
            get
            {
                _destroyCts ??= new CancellationTokenSource();
                if (_destroyed) _destroyCts.Cancel();
                return _destroyCts.Token;
            }
        }
        /// <summary>
        /// Only stored: nothing in this stub reads it, whereas in Unity setting it false skips the
        /// GUI layout pass before OnGUI.
        /// </summary>
        public bool useGUILayout { get; set; } = true;
        public static void print(object message) => Debug.Log(message);

        #region Coroutines
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (gameObject == null || !gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            FrameLoop.s_coroutines.Add(co);
            co.Step();
            return co;
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            // A name with no matching method leaves mi null, and the Invoke call below throws;
            // Unity instead logs an error that the coroutine couldn't be started.
            var mi = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)mi.Invoke(this, mi.GetParameters().Length == 0 ? null : new[] { value }));
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.Owner == this) routine.Done = true; }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in FrameLoop.s_coroutines) if (c.Owner == this && c.Root == routine) c.Done = true;
        }
        public void StopAllCoroutines()
        {
            foreach (var c in FrameLoop.s_coroutines) if (c.Owner == this) c.Done = true;
        }
        #endregion

        #region Invoke
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            var mi = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (mi == null) { Debug.LogError($"Trying to Invoke method: {GetType().Name}.{methodName} couldn't be called."); return; }
            FrameLoop.s_invokes.Add(new FrameLoop.Invocation { Owner = this, Method = mi, At = Time.time + time, Repeat = repeatRate });
        }
        public void CancelInvoke() => FrameLoop.s_invokes.RemoveAll(i => i.Owner == this);
        public void CancelInvoke(string methodName) => FrameLoop.s_invokes.RemoveAll(i => i.Owner == this && i.Method.Name == methodName);
        public bool IsInvoking() => FrameLoop.s_invokes.Exists(i => i.Owner == this);
        public bool IsInvoking(string methodName) => FrameLoop.s_invokes.Exists(i => i.Owner == this && i.Method.Name == methodName);
        #endregion
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float Seconds; public WaitForSeconds(float seconds) { Seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> _p; public WaitUntil(Func<bool> predicate) { _p = predicate; }
        public override bool keepWaiting => !_p();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> _p; public WaitWhile(Func<bool> predicate) { _p = predicate; }
        public override bool keepWaiting => _p();
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float _until = -1; public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (_until < 0) _until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < _until) return true;
                _until = -1; return false;
            }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Root;
        readonly Stack<IEnumerator> _stack = new();
        internal bool Done;
        internal int StartFrame;
        float _resumeAt = -1;
        Coroutine _waitCo;
        AsyncOperation _waitOp;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { Owner = owner; Root = routine; _stack.Push(routine); StartFrame = Time.frameCount; }

        internal void Step()
        {
            if (Done) return;
            if (_resumeAt >= 0) { if (Time.time < _resumeAt) return; _resumeAt = -1; }
            if (_waitCo != null) { if (!_waitCo.Done) return; _waitCo = null; }
            if (_waitOp != null) { if (!_waitOp.isDone) return; _waitOp = null; }
            while (!Done)
            {
                var top = _stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex, Owner); Done = true; return; }
                if (!more)
                {
                    _stack.Pop();
                    if (_stack.Count == 0) { Done = true; return; }
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator e: _stack.Push(e); continue;
                    case WaitForSeconds w: _resumeAt = Time.time + w.Seconds; return;
                    case Coroutine c: if (c.Done) continue; _waitCo = c; return;
                    case AsyncOperation op: if (op.isDone) continue; _waitOp = op; return;
                    // Any other yielded value resumes on the next Step call. That includes null,
                    // WaitForEndOfFrame and WaitForFixedUpdate. In Unity, WaitForEndOfFrame
                    // resumes after the frame is rendered and WaitForFixedUpdate after the next
                    // physics step.
                    default: return;
                }
            }
        }
    }
}
