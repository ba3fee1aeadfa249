// Stand-in for MessagePipe: synchronous in-memory pub/sub (IPublisher<T>, ISubscriber<T>) behind one broker per message type.
using System;
using System.Collections.Generic;

namespace MessagePipe
{
    public interface IMessageHandler<TMessage>
    {
        void Handle(TMessage message);
    }

    public interface IPublisher<TMessage>
    {
        void Publish(TMessage message);
    }

    public interface ISubscriber<TMessage>
    {
        IDisposable Subscribe(IMessageHandler<TMessage> handler);
    }

    public static class SubscriberExtensions
    {
        /// <summary>
        /// MessagePipe's Subscribe overloads also accept message handler filters; this stub wraps
        /// the handler alone, so no filter ever runs around it.
        /// </summary>
        public static IDisposable Subscribe<TMessage>(this ISubscriber<TMessage> subscriber, Action<TMessage> handler) =>
            subscriber.Subscribe(new AnonymousMessageHandler<TMessage>(handler));
    }

    internal sealed class AnonymousMessageHandler<TMessage> : IMessageHandler<TMessage>
    {
        private readonly Action<TMessage> _handler;

        public AnonymousMessageHandler(Action<TMessage> handler)
        {
            _handler = handler;
        }

        public void Handle(TMessage message) => _handler(message);
    }

    // Handlers run in subscription order on the publisher's call; one unsubscribed mid-publish is skipped.
    public sealed class MessageBroker<TMessage> : IPublisher<TMessage>, ISubscriber<TMessage>, IDisposable
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();
        private bool _disposed;

        public void Publish(TMessage message)
        {
            foreach (var subscription in _subscriptions.ToArray())
            {
                if (subscription.Active) subscription.Handler.Handle(message);
            }
        }

        public IDisposable Subscribe(IMessageHandler<TMessage> handler)
        {
            if (_disposed) throw new ObjectDisposedException("MessageBroker<" + typeof(TMessage).Name + ">");
            var subscription = new Subscription(this, handler);
            _subscriptions.Add(subscription);
            return subscription;
        }

        public void Dispose()
        {
            _disposed = true;
            foreach (var subscription in _subscriptions) subscription.Active = false;
            _subscriptions.Clear();
        }

        private sealed class Subscription : IDisposable
        {
            private readonly MessageBroker<TMessage> _broker;
            public readonly IMessageHandler<TMessage> Handler;
            public bool Active = true;

            public Subscription(MessageBroker<TMessage> broker, IMessageHandler<TMessage> handler)
            {
                _broker = broker;
                Handler = handler;
            }

            public void Dispose()
            {
                if (!Active) return;
                Active = false;
                _broker._subscriptions.Remove(this);
            }
        }
    }
}
