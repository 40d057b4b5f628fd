// Stand-in for MessagePipe (Cysharp): a global in-process broker per message type; handlers run synchronously on Publish.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MessagePipe
{
    public interface IPublisher<TMessage> { void Publish(TMessage message); }
    public interface ISubscriber<TMessage> { IDisposable Subscribe(Action<TMessage> handler); }

    public static class GlobalMessagePipe
    {
        static readonly Dictionary<Type, object> _brokers = new();
        static GlobalMessagePipe() => FrameLoop.Resetting += _brokers.Clear;

        /// <summary>
        /// Brokers are made on first request with no setup, whereas MessagePipe's GlobalMessagePipe
        /// throws until SetProvider has been given a service provider.
        /// </summary>
        public static IPublisher<T> GetPublisher<T>() => Broker<T>();
        public static ISubscriber<T> GetSubscriber<T>() => Broker<T>();

        static MessageBroker<T> Broker<T>()
        {
            if (!_brokers.TryGetValue(typeof(T), out var b)) _brokers[typeof(T)] = b = new MessageBroker<T>();
            return (MessageBroker<T>)b;
        }

        sealed class MessageBroker<T> : IPublisher<T>, ISubscriber<T>
        {
            readonly List<Action<T>> _handlers = new();
            public void Publish(T message) { foreach (var h in _handlers.ToArray()) h(message); }
            public IDisposable Subscribe(Action<T> handler) { _handlers.Add(handler); return new Subscription(() => _handlers.Remove(handler)); }
        }

        sealed class Subscription : IDisposable
        {
            Action _unsubscribe;
            public Subscription(Action unsubscribe) => _unsubscribe = unsubscribe;
            public void Dispose() { _unsubscribe?.Invoke(); _unsubscribe = null; }
        }
    }
}
