// Stand-in for UnityEngine.Object: names, Unity's "destroyed equals null", Instantiate by cloning, Destroy at frame end, Find*.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags
    {
        None = 0,
        HideAndDontSave = 61,
        DontSave = 52
    }

    public enum FindObjectsSortMode
    {
        None,
        InstanceID
    }

    public enum FindObjectsInactive
    {
        Exclude,
        Include
    }

    public class Object
    {
        private static int _nextId;
        private static readonly List<(Object obj, float time)> _pendingDestroy = new List<(Object, float)>();
        private readonly int _id = ++_nextId;
        internal bool IsDestroyed;
        private string _name = "";

        public virtual string name
        {
            get => _name;
            set => _name = value;
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() => _id;

        public override int GetHashCode() => _id;

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override string ToString() => name + " (" + GetType().Name + ")";

        public static implicit operator bool(Object exists) => !IsNull(exists);

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.IsDestroyed;

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, true, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null);

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)Clone(original, parent, worldPositionStays, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Clone(original, null, true, (position, rotation));

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Clone(original, parent, true, (position, rotation));

        public static Object Instantiate(Object original) => Clone(original, null, true, null);

        public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Clone(original, null, true, (position, rotation));

        private static Object Clone(Object original, Transform parent, bool worldPositionStays, (Vector3, Quaternion)? pose)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                var copy = ObjectCloner.CloneAsset(original);
                copy.name = original.name + "(Clone)";
                (copy as ScriptableObject)?.RunCreated();
                return copy;
            }

            var clone = ObjectCloner.CloneTree(go, parent, worldPositionStays, pose);
            if (original is Component c)
                return clone.GetComponents<Component>()[Array.IndexOf(go.GetComponents<Component>(), c)];
            return clone;
        }

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            _pendingDestroy.Add((obj, Time.time + t));
        }

        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);

        /// <summary>
        /// allowDestroyingAssets is ignored here, so assets are destroyed too; Unity refuses to
        /// destroy an asset unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (obj == null) return;
            obj.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            IsDestroyed = true;
        }

        internal static void FlushDestroyed()
        {
            for (int i = 0; i < _pendingDestroy.Count; i++)
            {
                var (obj, time) = _pendingDestroy[i];
                if (time > Time.time) continue;
                _pendingDestroy.RemoveAt(i--);
                if (obj != null) obj.DestroyNow();
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // For a child object this flags its root instead; Unity only applies DontDestroyOnLoad
            // to root objects.
            if (go != null) go.transform.root.gameObject.DontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectOfType<T>(false);

        public static T FindObjectOfType<T>(bool includeInactive) where T : Object =>
            FindLive(typeof(T), includeInactive).OfType<T>().FirstOrDefault();

        public static Object FindObjectOfType(Type type) => FindLive(type, false).FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object =>
            FindLive(typeof(T), includeInactive).OfType<T>().ToArray();

        public static Object[] FindObjectsOfType(Type type) => FindLive(type, false).ToArray();

        public static T FindAnyObjectByType<T>() where T : Object => FindObjectOfType<T>();

        public static T FindAnyObjectByType<T>(FindObjectsInactive inactive) where T : Object =>
            FindObjectOfType<T>(inactive == FindObjectsInactive.Include);

        public static T FindFirstObjectByType<T>() where T : Object => FindObjectOfType<T>();

        /// <summary>
        /// sortMode is ignored, so results come in the order GameObject.Live holds them even when
        /// InstanceID is asked for, while Unity then sorts by instance ID.
        /// </summary>
        public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode) where T : Object => FindObjectsOfType<T>();

        public static T[] FindObjectsByType<T>(FindObjectsInactive inactive, FindObjectsSortMode sortMode) where T : Object =>
            FindObjectsOfType<T>(inactive == FindObjectsInactive.Include);

        public static Object[] FindObjectsByType(Type type, FindObjectsInactive inactive, FindObjectsSortMode sortMode) =>
            FindLive(type, inactive == FindObjectsInactive.Include).ToArray();

        private static IEnumerable<Object> FindLive(Type type, bool includeInactive)
        {
            foreach (var go in GameObject.Live.ToArray())
            {
                if (go == null || (!includeInactive && !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.ComponentList)
                    if (type.IsInstanceOfType(c)) yield return c;
            }

            foreach (var so in ScriptableObject.Live)
                if (type.IsInstanceOfType(so))
                    yield return so;
        }
    }
}
