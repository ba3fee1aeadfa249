// Stand-in for VContainer.Unity.LifetimeScope: a GameObject that owns a container; child scopes see the parent's registrations.
using System;
using UnityEngine;

namespace VContainer.Unity
{
    public class LifetimeScope : MonoBehaviour, IDisposable
    {
        public IObjectResolver Container { get; private set; }
        public LifetimeScope Parent { get; private set; }

        public static LifetimeScope Create(Action<IContainerBuilder> configuration, string name = null)
        {
            var gameObject = new GameObject(name ?? "LifetimeScope");
            var scope = gameObject.AddComponent<LifetimeScope>();
            scope.Build(configuration);
            return scope;
        }

        public LifetimeScope CreateChild(Action<IContainerBuilder> installation, string childScopeName = null)
        {
            var childGameObject = new GameObject(childScopeName ?? "LifetimeScope (Child)");
            childGameObject.transform.SetParent(transform, false);
            var child = childGameObject.AddComponent<LifetimeScope>();
            child.Parent = this;
            child.Build(installation);
            return child;
        }

        protected virtual void Configure(IContainerBuilder builder)
        {
        }

        /// <summary>
        /// Only Create and CreateChild call this, so a scope added as a plain component gets no
        /// container, unlike VContainer, whose scope builds itself in Awake.
        /// </summary>
        private void Build(Action<IContainerBuilder> installation)
        {
            var builder = new ContainerBuilder();
            builder.RegisterBuildCallback(container => Container = container);
            Configure(builder);
            installation?.Invoke(builder);
            builder.RegisterInstance<LifetimeScope>(this).AsSelf();
            builder.RegisterBuildCallback(container => EntryPointDispatcher.Dispatch((ScopedContainer)container));
            var parentContainer = Parent != null ? (ScopedContainer)Parent.Container : null;
            Container = ScopedContainer.Build(parentContainer, builder);
        }

        public void Dispose()
        {
            DisposeCore();
            if (this != null) Destroy(gameObject);
        }

        protected virtual void OnDestroy()
        {
            DisposeCore();
        }

        private void DisposeCore()
        {
            Container?.Dispose();
            Container = null;
        }
    }
}
