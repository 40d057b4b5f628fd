/*
 * Routes each message to the handlers subscribed for its compile-time type T, calling them in
 * subscription order.
 */
using System;
using System.Collections.Generic;

namespace Obmelia.PlayScene.Home.Pool
{
    // Messages to whoever handles them: Broadcast is true when a handler took the message.
    public static class EventHub
    {
        static readonly Dictionary<Type, List<Delegate>> _handlers = new();

        public static void Subscribe<T>(Func<T, bool> handler)
        {
            if (!_handlers.TryGetValue(typeof(T), out var list)) _handlers[typeof(T)] = list = new();
            list.Add(handler);
        }

        public static void Unsubscribe<T>(Func<T, bool> handler)
        {
            if (_handlers.TryGetValue(typeof(T), out var list)) list.Remove(handler);
        }

        public static bool Broadcast<T>(T message)
        {
            // With no list for T, no handler took the message, so the result is false.
            if (!_handlers.TryGetValue(typeof(T), out var list)) return false;
            var taken = false;
            // Every handler runs even after one returns true, because |= does not short-circuit.
            // ToArray lets a handler unsubscribe during the call.
            foreach (Func<T, bool> handler in list.ToArray()) taken |= handler(message);
            return taken;
        }
    }
}
