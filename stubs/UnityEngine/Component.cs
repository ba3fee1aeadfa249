// Stand-in for UnityEngine.Component and Behaviour: the parts of a GameObject, enabled state with OnEnable/OnDisable.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject?.transform;

        public override string name
        {
            get => gameObject != null ? gameObject.name : base.name;
            set
            {
                if (gameObject != null) gameObject.name = value;
                else base.name = value;
            }
        }

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
        public bool TryGetComponent(Type type, out Component component) => gameObject.TryGetComponent(type, out component);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public Component[] GetComponents(Type type) => gameObject.GetComponents(type);
        public void GetComponents<T>(List<T> results) => gameObject.GetComponents(results);
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type) => gameObject.GetComponentInChildren(type);
        public Component GetComponentInChildren(Type type, bool includeInactive) => gameObject.GetComponentInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => gameObject.GetComponentsInChildren(includeInactive, results);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T GetComponentInParent<T>(bool includeInactive) => gameObject.GetComponentInParent<T>(includeInactive);
        public Component GetComponentInParent(Type type) => gameObject.GetComponentInParent(type);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => gameObject.GetComponentsInParent<T>(includeInactive);

        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.SendMessage(methodName, value, options);
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            gameObject.BroadcastMessage(methodName, parameter, options);

        internal override void DestroyNow()
        {
            if (IsDestroyed) return;
            // Unity refuses to destroy a Transform and logs an error, leaving the object alone.
            // This stub instead destroys the whole GameObject, which also takes down its other
            // components.
            if (this is Transform)
            {
                gameObject.DestroyNow();
                return;
            }

            if (this is Behaviour b) b.OnRemoved();
            base.DestroyNow();
            gameObject?.RemoveComponent(this);
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool Awoken;
        internal bool IsEnabledCalled;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (gameObject == null || gameObject.IsAsset || !gameObject.activeInHierarchy) return;
                if (value) Enable();
                else Disable();
            }
        }

        public bool isActiveAndEnabled => _enabled && gameObject != null && gameObject.activeInHierarchy && !IsDestroyed;

        internal void OnHierarchyActiveChanged(bool active)
        {
            if (active)
            {
                if (!Awoken)
                {
                    Awoken = true;
                    OnAwake();
                }

                if (_enabled && !IsDestroyed && gameObject.activeInHierarchy) Enable();
            }
            else if (_enabled) Disable();
        }

        private void Enable()
        {
            if (IsEnabledCalled) return;
            IsEnabledCalled = true;
            OnEnabled();
        }

        private void Disable()
        {
            if (!IsEnabledCalled) return;
            IsEnabledCalled = false;
            OnDisabled();
        }

        internal void OnRemoved()
        {
            Disable();
            if (Awoken) OnDestroyed();
        }

        internal virtual void OnAwake() { }
        internal virtual void OnEnabled() { }
        internal virtual void OnDisabled() { }
        internal virtual void OnDestroyed() { }
    }
}
