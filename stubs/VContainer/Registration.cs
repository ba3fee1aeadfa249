// Stand-in for VContainer: lifetimes, [Inject], registrations and the container builder.
using System;
using System.Collections.Generic;

namespace VContainer
{
    public enum Lifetime
    {
        Transient,
        Singleton,
        Scoped
    }

    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class InjectAttribute : Attribute
    {
    }

    public class VContainerException : Exception
    {
        public readonly Type InvalidType;

        public VContainerException(Type invalidType, string message) : base(message)
        {
            InvalidType = invalidType;
        }
    }

    public sealed class Registration
    {
        public readonly Type ImplementationType;
        public readonly IReadOnlyList<Type> InterfaceTypes;
        public readonly Lifetime Lifetime;
        internal readonly object Instance;

        internal Registration(Type implementationType, Lifetime lifetime, IReadOnlyList<Type> interfaceTypes, object instance)
        {
            ImplementationType = implementationType;
            Lifetime = lifetime;
            InterfaceTypes = interfaceTypes;
            Instance = instance;
        }

        public override string ToString() => $"Registration {ImplementationType.Name} ({Lifetime})";
    }

    public class RegistrationBuilder
    {
        internal readonly Type ImplementationType;
        internal readonly Lifetime Lifetime;
        internal readonly object Instance;
        internal readonly List<Type> InterfaceTypes = new List<Type>();

        public RegistrationBuilder(Type implementationType, Lifetime lifetime)
        {
            ImplementationType = implementationType;
            Lifetime = lifetime;
        }

        // An existing instance: a singleton keyed by the instance's own type.
        public RegistrationBuilder(object instance)
        {
            if (instance == null) throw new VContainerException(null, "RegisterInstance was given null.");
            ImplementationType = instance.GetType();
            Lifetime = Lifetime.Singleton;
            Instance = instance;
        }

        public RegistrationBuilder As<TInterface>() => As(typeof(TInterface));

        public RegistrationBuilder As<TInterface1, TInterface2>() => As(typeof(TInterface1), typeof(TInterface2));

        public RegistrationBuilder As<TInterface1, TInterface2, TInterface3>() =>
            As(typeof(TInterface1), typeof(TInterface2), typeof(TInterface3));

        public RegistrationBuilder As(params Type[] interfaceTypes)
        {
            foreach (var type in interfaceTypes)
            {
                if (!type.IsAssignableFrom(ImplementationType))
                    throw new VContainerException(type, $"{ImplementationType} is not assignable from {type}");
                if (!InterfaceTypes.Contains(type)) InterfaceTypes.Add(type);
            }

            return this;
        }

        public RegistrationBuilder AsSelf() => As(ImplementationType);

        public RegistrationBuilder AsImplementedInterfaces() => As(ImplementationType.GetInterfaces());

        internal Registration Build()
        {
            var serviceTypes = InterfaceTypes.Count > 0 ? InterfaceTypes.ToArray() : new[] { ImplementationType };
            return new Registration(ImplementationType, Lifetime, serviceTypes, Instance);
        }
    }

    public interface IContainerBuilder
    {
        T Register<T>(T registrationBuilder) where T : RegistrationBuilder;
        void RegisterBuildCallback(Action<IObjectResolver> container);
    }

    public sealed class ContainerBuilder : IContainerBuilder
    {
        internal readonly List<RegistrationBuilder> Registrations = new List<RegistrationBuilder>();
        internal readonly List<Action<IObjectResolver>> BuildCallbacks = new List<Action<IObjectResolver>>();

        public T Register<T>(T registrationBuilder) where T : RegistrationBuilder
        {
            Registrations.Add(registrationBuilder);
            return registrationBuilder;
        }

        public void RegisterBuildCallback(Action<IObjectResolver> callback) => BuildCallbacks.Add(callback);

        public IObjectResolver Build() => ScopedContainer.Build(null, this);
    }

    public static class ContainerBuilderExtensions
    {
        public static RegistrationBuilder Register<T>(this IContainerBuilder builder, Lifetime lifetime) =>
            builder.Register(new RegistrationBuilder(typeof(T), lifetime));

        public static RegistrationBuilder RegisterInstance<TInterface>(this IContainerBuilder builder, TInterface instance) =>
            builder.Register(new RegistrationBuilder(instance)).As(typeof(TInterface));
    }
}
