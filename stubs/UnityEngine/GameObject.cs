// Stand-in for UnityEngine.GameObject: components, active state with OnEnable/OnDisable, hierarchy search, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public enum PrimitiveType
    {
        Sphere,
        Capsule,
        Cylinder,
        Cube,
        Plane,
        Quad
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> Live = new List<GameObject>();

        // Set by the asset loader while it builds prefab trees: such objects are templates, not live scene objects.
        public static bool BuildingAsset;

        internal readonly List<Component> ComponentList = new List<Component>();
        internal bool IsAsset;
        internal bool DontDestroy;
        private bool _activeSelf = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, Array.Empty<Type>())
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            IsAsset = BuildingAsset;
            AttachTransform(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            if (!IsAsset) Live.Add(this);
            foreach (var type in components)
                if (!typeof(Transform).IsAssignableFrom(type))
                    AddComponent(type);
        }

        internal GameObject(string name, Transform transform, bool asset)
        {
            this.name = name;
            IsAsset = asset;
            AttachTransform(transform);
            if (!IsAsset) Live.Add(this);
        }

        private void AttachTransform(Transform t)
        {
            t.gameObject = this;
            ComponentList.Add(t);
            transform = t;
        }

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is accepted here, while Unity rejects a layer outside 0 to 31 with an error.
        /// </summary>
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool isStatic { get; set; }
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && !IsDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            var before = SubTree().Select(g => (g, g.activeInHierarchy)).ToList();
            _activeSelf = value;
            if (IsAsset) return;
            foreach (var (g, was) in before)
            {
                bool now = g.activeInHierarchy;
                if (was == now) continue;
                foreach (var b in g.ComponentList.OfType<Behaviour>().ToArray())
                    b.OnHierarchyActiveChanged(now);
            }
        }

        internal IEnumerable<GameObject> SubTree()
        {
            yield return this;
            foreach (Transform child in transform.Children.ToArray())
            foreach (var g in child.gameObject.SubTree())
                yield return g;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            foreach (var t in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                if (t != null && GetComponent(t) == null && !t.IsAbstract)
                    AddComponent(t);
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.gameObject = this;
            ComponentList.Add(component);
            if (!IsAsset && component is Behaviour b && activeInHierarchy)
                b.OnHierarchyActiveChanged(true);
            return component;
        }

        internal void AttachLoaded(Component component)
        {
            component.gameObject = this;
            ComponentList.Add(component);
        }

        internal void RemoveComponent(Component component) => ComponentList.Remove(component);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => ComponentList.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.IsDestroyed);

        public Component GetComponent(string type) => ComponentList.FirstOrDefault(c => c.GetType().Name == type && !c.IsDestroyed);

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public bool TryGetComponent(Type type, out Component component)
        {
            component = GetComponent(type);
            return component != null;
        }

        public T[] GetComponents<T>() => ComponentList.Where(c => c is T && !c.IsDestroyed).Cast<T>().ToArray();

        public Component[] GetComponents(Type type) => ComponentList.Where(c => type.IsInstanceOfType(c) && !c.IsDestroyed).ToArray();

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponents<T>());
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);

        public Component GetComponentInChildren(Type type, bool includeInactive) =>
            SubTree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents(type)).FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            SubTree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponentsInChildren<T>(includeInactive));
        }

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);

        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (var t = transform; t != null; t = t.parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }

            return default;
        }

        /// <summary>
        /// Unlike the generic overload above, this one also searches inactive objects, while
        /// Unity's version skips components on inactive objects by default.
        /// </summary>
        public Component GetComponentInParent(Type type)
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }

            return null;
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (var t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy)
                    list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in ComponentList.OfType<MonoBehaviour>().ToArray())
            {
                if (c.IsDestroyed) continue;
                var method = LifecycleMethods.Find(c.GetType(), methodName);
                if (method == null) continue;
                received = true;
                LifecycleMethods.Invoke(c, method, value);
            }

            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// The options argument is ignored and each object is sent DontRequireReceiver. So no error
        /// is logged when nothing in the tree receives the message, unlike Unity with
        /// RequireReceiver.
        /// </summary>
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (var g in SubTree().ToArray())
                g.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                var root = Live.FirstOrDefault(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy);
                var found = root?.transform.Find(parts[1]);
                return found != null && found.gameObject.activeInHierarchy ? found.gameObject : null;
            }

            return Live.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>
        /// A tag that is not defined simply finds nothing here, unlike Unity, which throws for a
        /// tag missing from the tag manager.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Live.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Live.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        /// <summary>
        /// This gives only a GameObject named after the type, with a plain Transform. A Unity
        /// primitive also gets a mesh filter, a mesh renderer and a collider.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type) => new GameObject(type.ToString());

        internal override void DestroyNow()
        {
            if (IsDestroyed) return;
            foreach (Transform child in transform.Children.ToArray())
                child.gameObject.DestroyNow();
            foreach (var c in ComponentList.ToArray())
                if (!(c is Transform))
                    c.DestroyNow();
            transform.SetParent(null, true);
            base.DestroyNow();
            transform.IsDestroyed = true;
            Live.Remove(this);
        }

        // Scene change: every live root not kept by DontDestroyOnLoad goes.
        public static void DestroySceneObjects()
        {
            foreach (var go in Live.Where(g => g.transform.parent == null && !g.DontDestroy).ToArray())
                go.DestroyNow();
        }
    }

    internal static class LifecycleMethods
    {
        private static readonly Dictionary<(Type, string), MethodInfo> _cache = new Dictionary<(Type, string), MethodInfo>();

        public static MethodInfo Find(Type type, string name)
        {
            if (_cache.TryGetValue((type, name), out var method)) return method;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract)
                    .OrderBy(m => m.GetParameters().Length)
                    .FirstOrDefault();
                if (method != null) break;
            }

            _cache[(type, name)] = method;
            return method;
        }

        public static void Invoke(object target, MethodInfo method, object arg)
        {
            try
            {
                var parameters = method.GetParameters();
                var result = method.Invoke(target, parameters.Length == 0 ? null : new[] { arg });
                if (result is System.Collections.IEnumerator routine && target is MonoBehaviour mb)
                    mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }
    }
}
