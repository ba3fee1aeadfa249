// Stand-in for UnityEngine.ScriptableObject: data assets created in code or by the asset loader; Awake and OnEnable on creation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        internal static readonly List<ScriptableObject> Live = new List<ScriptableObject>();

        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.RunCreated();
            return so;
        }

        public static ScriptableObject CreateInstance(string className)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var type = assembly.GetType(className);
                if (type != null) return CreateInstance(type);
            }

            return null;
        }

        // Called once the object's fields are set (by CreateInstance, Instantiate or the asset loader).
        public void RunCreated()
        {
            Live.Add(this);
            Call("Awake");
            Call("OnEnable");
        }

        private void Call(string method)
        {
            for (var t = GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
            {
                var info = t.GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
                                               System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
                if (info == null || info.IsAbstract) continue;
                LifecycleMethods.Invoke(this, info, null);
                return;
            }
        }

        internal override void DestroyNow()
        {
            if (IsDestroyed) return;
            Call("OnDisable");
            Call("OnDestroy");
            Live.Remove(this);
            base.DestroyNow();
        }
    }
}
