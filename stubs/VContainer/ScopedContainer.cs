// Stand-in for VContainer: the object resolver; scopes hold their own registrations and fall back to their parent's.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace VContainer
{
    public interface IObjectResolver : IDisposable
    {
        object Resolve(Type type);
        bool TryResolve(Type type, out object resolved);
        void Inject(object instance);
        IObjectResolver CreateScope(Action<IContainerBuilder> installation = null);
    }

    public static class IObjectResolverExtensions
    {
        public static T Resolve<T>(this IObjectResolver resolver) => (T)resolver.Resolve(typeof(T));

        public static bool TryResolve<T>(this IObjectResolver resolver, out T resolved)
        {
            if (resolver.TryResolve(typeof(T), out var instance))
            {
                resolved = (T)instance;
                return true;
            }

            resolved = default;
            return false;
        }

        public static IServiceProvider AsServiceProvider(this IObjectResolver resolver) => new ObjectResolverServiceProvider(resolver);
    }

    internal sealed class ObjectResolverServiceProvider : IServiceProvider
    {
        private readonly IObjectResolver _resolver;

        public ObjectResolverServiceProvider(IObjectResolver resolver)
        {
            _resolver = resolver;
        }

        public object GetService(Type serviceType) => _resolver.TryResolve(serviceType, out var instance) ? instance : null;
    }

    // Singleton = one per registering scope, Scoped = one per resolving scope, Transient = new each time.
    internal sealed class ScopedContainer : IObjectResolver
    {
        private static readonly HashSet<Registration> _constructing = new HashSet<Registration>();

        private readonly ScopedContainer _parent;
        private readonly Dictionary<Type, List<Registration>> _registry = new Dictionary<Type, List<Registration>>();
        private readonly Dictionary<Registration, object> _shared = new Dictionary<Registration, object>();
        private readonly List<IDisposable> _disposables = new List<IDisposable>();
        private bool _disposed;

        private ScopedContainer(ScopedContainer parent, IEnumerable<Registration> registrations)
        {
            _parent = parent;
            foreach (var registration in registrations)
            {
                foreach (var serviceType in registration.InterfaceTypes)
                {
                    if (!_registry.TryGetValue(serviceType, out var list)) _registry[serviceType] = list = new List<Registration>();
                    list.Add(registration);
                }
            }
        }

        internal static ScopedContainer Build(ScopedContainer parent, ContainerBuilder builder)
        {
            var container = new ScopedContainer(parent, builder.Registrations.Select(b => b.Build()).ToList());
            foreach (var callback in builder.BuildCallbacks) callback(container);
            return container;
        }

        public IObjectResolver CreateScope(Action<IContainerBuilder> installation = null)
        {
            var builder = new ContainerBuilder();
            installation?.Invoke(builder);
            return Build(this, builder);
        }

        public object Resolve(Type type)
        {
            if (TryResolve(type, out var instance)) return instance;
            throw new VContainerException(type, $"No such registration of type: {type}");
        }

        public bool TryResolve(Type type, out object resolved)
        {
            if (type == typeof(IObjectResolver))
            {
                resolved = this;
                return true;
            }

            for (var scope = this; scope != null; scope = scope._parent)
            {
                if (scope._registry.TryGetValue(type, out var list))
                {
                    resolved = ResolveRegistration(list[list.Count - 1], scope);
                    return true;
                }
            }

            var elementType = CollectionElementType(type);
            if (elementType != null)
            {
                var registrations = new List<(Registration, ScopedContainer)>();
                var chain = new List<ScopedContainer>();
                for (var scope = this; scope != null; scope = scope._parent) chain.Insert(0, scope);
                foreach (var scope in chain)
                {
                    if (scope._registry.TryGetValue(elementType, out var list))
                        registrations.AddRange(list.Select(r => (r, scope)));
                }

                var array = Array.CreateInstance(elementType, registrations.Count);
                for (int i = 0; i < registrations.Count; i++)
                    array.SetValue(ResolveRegistration(registrations[i].Item1, registrations[i].Item2), i);
                resolved = array;
                return true;
            }

            resolved = null;
            return false;
        }

        // Instances of the registrations made in this scope for the given service type (not the parent's).
        internal List<T> ResolveLocal<T>()
        {
            var result = new List<T>();
            if (_registry.TryGetValue(typeof(T), out var list))
            {
                foreach (var registration in list) result.Add((T)ResolveRegistration(registration, this));
            }

            return result;
        }

        private static Type CollectionElementType(Type type)
        {
            if (!type.IsGenericType) return null;
            var definition = type.GetGenericTypeDefinition();
            if (definition == typeof(IEnumerable<>) || definition == typeof(IReadOnlyList<>) || definition == typeof(IReadOnlyCollection<>))
                return type.GetGenericArguments()[0];
            return null;
        }

        private object ResolveRegistration(Registration registration, ScopedContainer owner)
        {
            if (registration.Instance != null) return registration.Instance;
            switch (registration.Lifetime)
            {
                case Lifetime.Singleton:
                    return owner.GetOrCreateShared(registration);
                case Lifetime.Scoped:
                    return GetOrCreateShared(registration);
                default:
                    return Create(registration);
            }
        }

        private object GetOrCreateShared(Registration registration)
        {
            if (_shared.TryGetValue(registration, out var instance)) return instance;
            instance = Create(registration);
            _shared[registration] = instance;
            if (instance is IDisposable disposable) _disposables.Add(disposable);
            return instance;
        }

        private object Create(Registration registration)
        {
            // Cycles are caught here only while one is actually being built, through a single set
            // shared by every container; VContainer itself checks its registrations for circular
            // dependencies when the container is built.
            if (!_constructing.Add(registration))
                throw new VContainerException(registration.ImplementationType, $"Circular dependency detected! type: {registration.ImplementationType}");
            try
            {
                return Injector.CreateInstance(registration.ImplementationType, this);
            }
            finally
            {
                _constructing.Remove(registration);
            }
        }

        public void Inject(object instance)
        {
            if (instance == null) throw new ArgumentNullException(nameof(instance));
            Injector.InjectMembers(instance, this);
        }

        internal void AddDisposable(IDisposable disposable) => _disposables.Add(disposable);

        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            for (int i = _disposables.Count - 1; i >= 0; i--)
            {
                try
                {
                    _disposables[i].Dispose();
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogException(e);
                }
            }

            _disposables.Clear();
            _shared.Clear();
        }
    }

    // Constructor, field, property and method injection by reflection, cached per type.
    internal static class Injector
    {
        private sealed class TypeInfo
        {
            public ConstructorInfo Constructor;
            public readonly List<FieldInfo> Fields = new List<FieldInfo>();
            public readonly List<PropertyInfo> Properties = new List<PropertyInfo>();
            public readonly List<MethodInfo> Methods = new List<MethodInfo>();
        }

        private static readonly Dictionary<Type, TypeInfo> _cache = new Dictionary<Type, TypeInfo>();

        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static object CreateInstance(Type type, IObjectResolver resolver)
        {
            var info = Analyze(type);
            if (info.Constructor == null)
                throw new VContainerException(type, $"Type does not have a constructor VContainer can call: {type}");
            var instance = Invoke(info.Constructor, null, resolver);
            InjectMembers(instance, resolver);
            return instance;
        }

        public static void InjectMembers(object instance, IObjectResolver resolver)
        {
            var info = Analyze(instance.GetType());
            foreach (var field in info.Fields) field.SetValue(instance, resolver.Resolve(field.FieldType));
            foreach (var property in info.Properties) property.SetValue(instance, resolver.Resolve(property.PropertyType));
            foreach (var method in info.Methods) Invoke(method, instance, resolver);
        }

        private static object Invoke(MethodBase method, object target, IObjectResolver resolver)
        {
            var parameters = method.GetParameters();
            var args = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++) args[i] = resolver.Resolve(parameters[i].ParameterType);
            try
            {
                return method is ConstructorInfo constructor ? constructor.Invoke(args) : method.Invoke(target, args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static TypeInfo Analyze(Type type)
        {
            if (_cache.TryGetValue(type, out var info)) return info;
            info = new TypeInfo();

            if (!type.IsAbstract)
            {
                var constructors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // If several constructors carry [Inject], this stub takes the first one reflection
                // returns, where VContainer throws a VContainerException instead.
                info.Constructor = constructors.FirstOrDefault(c => c.IsDefined(typeof(InjectAttribute), false))
                                   ?? constructors.Where(c => c.IsPublic).OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            }

            // Base classes first, so a subclass's [Inject] methods see the base's fields filled.
            var hierarchy = new List<Type>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType) hierarchy.Insert(0, t);
            foreach (var t in hierarchy)
            {
                info.Fields.AddRange(t.GetFields(Members).Where(f => f.IsDefined(typeof(InjectAttribute), false)));
                info.Properties.AddRange(t.GetProperties(Members).Where(p => p.IsDefined(typeof(InjectAttribute), false) && p.CanWrite));
                info.Methods.AddRange(t.GetMethods(Members).Where(m => m.IsDefined(typeof(InjectAttribute), false)));
            }

            _cache[type] = info;
            return info;
        }
    }
}
