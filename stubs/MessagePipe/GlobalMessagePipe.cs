// Stand-in for MessagePipe.GlobalMessagePipe: publishers and subscribers taken from the service provider the game sets.
using System;

namespace MessagePipe
{
    public static class GlobalMessagePipe
    {
        private static IServiceProvider _provider;

        public static bool IsInitialized => _provider != null;

        public static void SetProvider(IServiceProvider provider)
        {
            _provider = provider ?? throw new ArgumentNullException(nameof(provider));
        }

        public static IPublisher<TMessage> GetPublisher<TMessage>() => Get<IPublisher<TMessage>>();

        public static ISubscriber<TMessage> GetSubscriber<TMessage>() => Get<ISubscriber<TMessage>>();

        private static T Get<T>()
        {
            if (_provider == null) throw new InvalidOperationException("Not yet set MessagePipe service provider; call GlobalMessagePipe.SetProvider first.");
            var service = _provider.GetService(typeof(T));
            if (service == null) throw new InvalidOperationException("No service registered for " + typeof(T));
            return (T)service;
        }
    }
}
