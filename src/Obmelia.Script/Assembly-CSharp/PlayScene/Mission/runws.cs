/*
 * Keeps, for each message type T, one static list of listeners and starts them all when a message
 * is handed on. ModifyData first applies a CostAmountModifyData message, then raises. Listeners
 * files each listener under the delegate it was added with, so += and -= with the same Action or
 * Func find the same entry.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Mission
{
    // A message channel per message type: ModifyData hands a message on, ModifyEvent listeners hear that one was handled
    public static class runws<T>
    {
        public static Listeners ModifyEvent = new();

        public static void ModifyData(T data)
        {
            if (data is CostAmountModifyData cost) cost.Apply();
            Raise();
        }

        public static void Raise()
        {
            // ToArray copies the list first, so a listener that removes itself while running
            // leaves the loop intact. Forget starts each async listener without awaiting it, so
            // they run side by side.
            foreach (var listener in ModifyEvent._listeners.ToArray()) listener().Forget();
        }

        // Both plain and async listeners; a listener added twice is heard once
        public class Listeners
        {
            public readonly List<Func<UniTask>> _listeners = new();
            readonly Dictionary<Delegate, Func<UniTask>> _wrapped = new();

            Listeners Add(Delegate key, Func<UniTask> listener)
            {
                if (_wrapped.TryAdd(key, listener)) _listeners.Add(listener);
                return this;
            }

            Listeners Remove(Delegate key)
            {
                if (_wrapped.Remove(key, out var listener)) _listeners.Remove(listener);
                return this;
            }

            /// <summary>
            /// An Action is wrapped into a call that returns a completed UniTask, but it is keyed
            /// by the Action itself so -= can find it.
            /// </summary>
            public static Listeners operator +(Listeners l, Action a) => l.Add(a, () => { a(); return UniTask.CompletedTask; });
            public static Listeners operator +(Listeners l, Func<UniTask> f) => l.Add(f, f);
            public static Listeners operator -(Listeners l, Action a) => l.Remove(a);
            public static Listeners operator -(Listeners l, Func<UniTask> f) => l.Remove(f);
        }
    }
}
