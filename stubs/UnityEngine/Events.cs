// Stand-in for UnityEngine.Events: UnityEvent family with runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    [Serializable]
    public abstract class UnityEventBase
    {
        readonly List<Delegate> _calls = new();
        protected void Add(Delegate d) { if (d != null) _calls.Add(d); }
        protected void Remove(Delegate d) { int i = _calls.LastIndexOf(d); if (i >= 0) _calls.RemoveAt(i); }
        protected void Raise(Action<Delegate> call)
        {
            foreach (var d in _calls.ToArray())
            {
                if (d.Target is Object o && !o) continue;
                try { call(d); } catch (Exception ex) { Debug.LogException(ex); }
            }
        }
        public void RemoveAllListeners() => _calls.Clear();
        /// <summary>
        /// Always 0, because this stub keeps no listeners set in the Inspector, which Unity counts
        /// here.
        /// </summary>
        public int GetPersistentEventCount() => 0;
        public int ListenerCount => _calls.Count;
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() => Raise(d => ((UnityAction)d)());
    }
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 a0) => Raise(d => ((UnityAction<T0>)d)(a0));
    }
    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => Remove(call);
        public void Invoke(T0 a0, T1 a1) => Raise(d => ((UnityAction<T0, T1>)d)(a0, a1));
    }
    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1, T2> call) => Remove(call);
        public void Invoke(T0 a0, T1 a1, T2 a2) => Raise(d => ((UnityAction<T0, T1, T2>)d)(a0, a1, a2));
    }
}
