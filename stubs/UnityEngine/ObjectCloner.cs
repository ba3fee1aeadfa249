// Stand-in for Unity's serializer as Instantiate uses it: copies serialized fields, re-pointing references inside the cloned tree.
// The game declares many inspector fields "public readonly", so readonly fields count as serialized here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class ObjectCloner
    {
        private static readonly HashSet<Type> EngineBases = new HashSet<Type>
            { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject) };

        public static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object) && !EngineBases.Contains(t); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                bool serialized = f.IsPublic || f.GetCustomAttributes(true).Any(a =>
                    a is SerializeField || a is SerializeReference || a.GetType().Name == "OdinSerializeAttribute");
                if (serialized) yield return f;
            }
        }

        internal static Object CloneAsset(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { [original] = copy };
            CopyFields(original, copy, map);
            return copy;
        }

        internal static GameObject CloneTree(GameObject original, Transform parent, bool worldPositionStays, (Vector3 pos, Quaternion rot)? pose)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            var root = Shell(original, map, pairs);
            foreach (var (from, to) in pairs)
                CopyFields(from, to, map);
            // worldPositionStays is not used: the clone always keeps its local pose under the new
            // parent, whereas Unity keeps its world pose when that flag is true.
            if (parent != null) root.transform.SetParent(parent, false);
            if (pose.HasValue)
            {
                root.transform.position = pose.Value.pos;
                root.transform.rotation = pose.Value.rot;
            }

            root.name = original.name + "(Clone)";
            foreach (var go in root.SubTree().ToArray())
            {
                go.IsAsset = false;
                GameObject.Live.Add(go);
            }

            if (root.activeInHierarchy)
                foreach (var go in root.SubTree().ToArray())
                foreach (var b in go.GetComponents<Behaviour>())
                    if (go.activeInHierarchy && !b.IsDestroyed)
                        b.OnHierarchyActiveChanged(true);
            return root;
        }

        private static GameObject Shell(GameObject original, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var t = (Transform)Activator.CreateInstance(original.transform.GetType(), true);
            var go = new GameObject(original.name, t, true) { layer = original.layer, tag = original.tag };
            go.SetActive(original.activeSelf);
            map[original] = go;
            map[original.transform] = t;
            t.localPosition = original.transform.localPosition;
            t.localRotation = original.transform.localRotation;
            t.localScale = original.transform.localScale;
            pairs.Add((original.transform, t));
            foreach (var c in original.ComponentList)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AttachLoaded(copy);
                if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                map[c] = copy;
                pairs.Add((c, copy));
            }

            foreach (var child in original.transform.Children)
                Shell(child.gameObject, map, pairs).transform.SetParent(t, false);
            return go;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object obj:
                    return map.TryGetValue(obj, out var mapped) ? mapped : obj;
                case string _:
                    return value;
            }

            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || type.IsPointer) return value;
            if (map.TryGetValue(value, out var done)) return done;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }

            // Dictionaries are deep-copied here, though Unity's serializer leaves dictionary
            // fields out.
            if (value is IDictionary dict && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var copy = (IDictionary)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (DictionaryEntry e in dict)
                    copy[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
                return copy;
            }

            if (value is IList list && type.IsGenericType && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (var item in list)
                    copy.Add(CopyValue(item, map));
                return copy;
            }

            if (type.IsValueType)
            {
                var boxed = RuntimeHelpers.GetObjectValue(value);
                CopyFields(value, boxed, map);
                return boxed;
            }

            // A field holding an instance of a class not marked Serializable keeps pointing at the
            // original's object, so both copies share it; Unity does not serialize such a field.
            if (!type.IsSerializable) return value;
            var instance = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
            map[value] = instance;
            CopyFields(value, instance, map);
            return instance;
        }
    }
}
