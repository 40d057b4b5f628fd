/*
 * Keeps one flat list of observer entries, each keyed by a string built from either a handler id
 * or an int path. Registering appends an entry, unregistering removes the matching ones, and
 * notifying runs every entry whose key equals the key built for the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Obmelia.PlayScene.Hotel
{
    // The hotel's message board: observers registered under a handler id (or a path of ids) and told when it is notified
    public static class ObserverManager
    {
        public class Entry
        {
            public string Key;
            public object Owner;
            public Action<object> Action;
        }

        public static readonly List<Entry> _entries = new();

        /// <summary>
        /// The key joins the id's runtime type name and its text, so an int 1 ("Int32:1") and a
        /// string "1" ("String:1") stay apart. A null id throws here.
        /// </summary>
        static string Key(object handlerId) => $"{handlerId.GetType().Name}:{handlerId}";
        /// <summary>
        /// A path such as {2, 5} becomes "path:2.5".
        /// </summary>
        static string Path(int[] path) => "path:" + string.Join(".", path);

        public static void RegisterObserverForHandlerId(object handlerId, Action<object> action, object owner = null) =>
            _entries.Add(new Entry { Key = Key(handlerId), Owner = owner, Action = action });

        public static void RegisterObserver(Action<object> action, params int[] path) =>
            _entries.Add(new Entry { Key = Path(path), Action = action });

        public static void UnregisterObserver(Action<object> action, params int[] path) =>
            _entries.RemoveAll(entry => entry.Key == Path(path) && entry.Action == action);

        public static void UnregisterObserversForHandlerIds(params object[] handlerIds) =>
            _entries.RemoveAll(entry => handlerIds.Any(id => entry.Key == Key(id)));

        // drops everything the owner registered
        public static void UnregisterObserversOnceInstance(object owner) => _entries.RemoveAll(entry => Equals(entry.Owner, owner));

        /// <summary>
        /// With no data, the observers receive the handler id itself.
        /// </summary>
        public static void Notify(object handlerId, object data = null) => Call(Key(handlerId), data ?? handlerId);

        public static void Notify(int[] path, object data = null) => Call(Path(path), data);

        static void Call(string key, object data)
        {
            // ToList copies the matches first, so an action may register or unregister observers
            // during the loop. Entries added during the call do not run, and an action registered
            // twice runs twice.
            foreach (var entry in _entries.Where(entry => entry.Key == key).ToList()) entry.Action(data);
        }
    }
}
