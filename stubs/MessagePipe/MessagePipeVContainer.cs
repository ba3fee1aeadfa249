// Stand-in for MessagePipe's options and its VContainer registration (MessagePipe.VContainer): brokers registered in a container scope.
using System;
using VContainer;

namespace MessagePipe
{
    public enum InstanceLifetime
    {
        Singleton,
        Scoped,
        Transient
    }

    public sealed class MessagePipeOptions
    {
        public InstanceLifetime InstanceLifetime { get; set; } = InstanceLifetime.Singleton;
    }

    public static class ContainerBuilderExtensions
    {
        public static MessagePipeOptions RegisterMessagePipe(this IContainerBuilder builder) => RegisterMessagePipe(builder, _ => { });

        public static MessagePipeOptions RegisterMessagePipe(this IContainerBuilder builder, Action<MessagePipeOptions> configure)
        {
            var options = new MessagePipeOptions();
            configure(options);
            // Only the options go into the container here, while MessagePipe's own
            // RegisterMessagePipe also registers its core services; in this stub a message type
            // resolves only after RegisterMessageBroker.
            builder.RegisterInstance(options);
            return options;
        }

        // One broker per message type serves both IPublisher<T> and ISubscriber<T>, shared as the options' lifetime says.
        public static IContainerBuilder RegisterMessageBroker<TMessage>(this IContainerBuilder builder, MessagePipeOptions options)
        {
            builder.Register<MessageBroker<TMessage>>(ToLifetime(options.InstanceLifetime)).As<IPublisher<TMessage>, ISubscriber<TMessage>>();
            return builder;
        }

        private static Lifetime ToLifetime(InstanceLifetime lifetime)
        {
            switch (lifetime)
            {
                case InstanceLifetime.Scoped:
                    return Lifetime.Scoped;
                case InstanceLifetime.Transient:
                    return Lifetime.Transient;
                default:
                    return Lifetime.Singleton;
            }
        }
    }
}
