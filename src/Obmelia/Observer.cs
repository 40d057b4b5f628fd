/*
 * Observer pairs a name with an action for Observable, and also hosts a static event bus keyed by
 * enum values. Handlers keeps a delegate list per key, and Values keeps the last value published
 * or set per key. TempKeys marks values to drop after the next publish of any key. Publish calls a
 * copy of the key's list and chooses each call by the delegate's type, so handlers added during a
 * publish first run on the next one.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;

namespace Obmelia
{
    public class Observer
    {
        public string _name;
        public Action _action;

        public string Name => _name;

        #region Event bus (enum keys)
        /// <summary>
        /// Keys compare by enum type and value, so the same number from two enum types gives two
        /// separate keys.
        /// </summary>
        public static readonly Dictionary<Enum, List<Delegate>> Handlers = new();
        public static readonly Dictionary<Enum, object> Values = new();
        public static readonly HashSet<Enum> TempKeys = new();

        public static void Subscribe(Enum key, Action action) => Add(key, action);

        public static void Subscribe<T>(Enum key, Action<T> action) => Add(key, action);

        // Mini-game completion events carry the MiniGameID
        public static void Subscribe(Enum key, Action<MiniGameID> action) => Add(key, action);

        // Called only when the published value equals the filter
        public static void Subscribe<T>(Enum key, T filter, Action<T> action)
            => Add(key, new Action<T>(value => { if (EqualityComparer<T>.Default.Equals(value, filter)) action(value); }));

        // Called while the owner object is alive
        public static void Subscribe<T>(Enum key, UnityEngine.Object owner, Action<T> action)
            => Add(key, new Action<T>(value => { if (owner != null) action(value); }));

        /// <summary>
        /// Drops every handler of the key, including filtered and owner-bound wrappers, which
        /// cannot be removed one by one. An owner-bound wrapper stays listed after its owner is
        /// destroyed and only skips its call. Values is left untouched.
        /// </summary>
        public static void Unsubscribe(Enum key) => Handlers.Remove(key);

        public static void Publish(Enum key)
        {
            foreach (var handler in Snapshot(key))
                if (handler is Action action) action();
            ClearTemp();
        }

        public static void Publish<T>(Enum key, T value)
        {
            // Stored before the calls, so handlers can read it with Get.
            Values[key] = value;
            foreach (var handler in Snapshot(key))
            {
                if (handler is Action<T> typed) typed(value);
                else if (handler is Action action) action();
            }
            // Clears the temporary values of every key. For example, after TempSet(A, 5), a
            // publish on B makes Get<int>(A) return 0.
            ClearTemp();
        }

        public static void Notify(Enum key) => Publish(key);

        public static UniTask PublishAsync(Enum key)
        {
            Publish(key);
            return UniTask.CompletedTask;
        }

        public static UniTask PublishAsync<T1, T2>(Enum key, T1 value1, T2 value2)
        {
            // Only the second value is kept. When T1 and T2 are the same type, a one-argument
            // handler always receives value1.
            Values[key] = value2;
            foreach (var handler in Snapshot(key))
            {
                if (handler is Action<T1, T2> both) both(value1, value2);
                else if (handler is Action<T1> first) first(value1);
                else if (handler is Action<T2> second) second(value2);
                else if (handler is Action action) action();
            }
            ClearTemp();
            return UniTask.CompletedTask;
        }

        /// <summary>
        /// Returns default when the key is missing or holds another type; for example, a stored int
        /// read as string gives null.
        /// </summary>
        public static T Get<T>(Enum key) => Values.TryGetValue(key, out var value) && value is T typed ? typed : default;

        // A value that lives until the next publish
        public static void TempSet<T>(Enum key, T value)
        {
            Values[key] = value;
            TempKeys.Add(key);
        }

        static void Add(Enum key, Delegate handler)
        {
            if (!Handlers.TryGetValue(key, out var list))
                Handlers[key] = list = new List<Delegate>();
            list.Add(handler);
        }

        static List<Delegate> Snapshot(Enum key) => Handlers.TryGetValue(key, out var list) ? new List<Delegate>(list) : new List<Delegate>();

        static void ClearTemp()
        {
            foreach (var key in TempKeys)
                Values.Remove(key);
            TempKeys.Clear();
        }
        #endregion
    }

    public class Observer<T>
    {
        public string _name;
        public Action<T> _action;

        public string Name => _name;
    }
}
