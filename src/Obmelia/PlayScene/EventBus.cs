using System;
using System.Collections.Generic;

namespace Obmelia.PlayScene
{
    // Play-scene events sent through the EventBus
    public enum EventType
    {
        StageStart,
        SubStageStart,
    }

    // A handler of one event type, receiving data of type T
    public class EventAction<T>
    {
        public readonly EventType Type;
        public readonly Action<T> Action;

        public EventAction(EventType type, Action<T> action)
        {
            Type = type;
            Action = action;
        }
    }

    public static class EventBus
    {
        /// <summary>
        /// One list per event type holds handlers of every data type T.
        /// </summary>
        public static readonly Dictionary<EventType, List<Delegate>> Subscribers = new();

        public static void SubscribeEvent<T>(EventAction<T> eventAction)
        {
            if (!Subscribers.TryGetValue(eventAction.Type, out var list))
                Subscribers[eventAction.Type] = list = new List<Delegate>();
            // Duplicates are allowed, so a handler subscribed twice runs twice.
            list.Add(eventAction.Action);
        }

        public static void UnsubscribeEvent<T>(EventAction<T> eventAction)
        {
            // List.Remove drops only the first matching delegate.
            if (Subscribers.TryGetValue(eventAction.Type, out var list)) list.Remove(eventAction.Action);
        }

        // Calls the handlers of this event that take data of type T; handlers of a destroyed object (an earlier scene's) are dropped
        public static void Publish<T>(EventType type, T data)
        {
            if (!Subscribers.TryGetValue(type, out var list)) return;
            // Unity's overloaded == treats a destroyed object as null; non-Unity targets are
            // always kept.
            list.RemoveAll(handler => handler.Target is UnityEngine.Object owner && owner == null);
            // A copy is iterated, so handlers may subscribe or unsubscribe while this runs;
            // handlers of another T are skipped.
            foreach (var handler in list.ToArray())
                if (handler is Action<T> action) action(data);
        }
    }
}
