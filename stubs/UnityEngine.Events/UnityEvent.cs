// Stand-in for UnityEngine.Events: UnityEvent with serialized persistent calls (target + method by name) and runtime listeners.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public enum PersistentListenerMode
    {
        EventDefined,
        Void,
        Object,
        Int,
        Float,
        String,
        Bool
    }

    public enum UnityEventCallState
    {
        Off,
        EditorAndRuntime,
        RuntimeOnly
    }

    [Serializable]
    public class ArgumentCache
    {
        [SerializeField] public Object m_ObjectArgument;
        [SerializeField] public int m_IntArgument;
        [SerializeField] public float m_FloatArgument;
        [SerializeField] public string m_StringArgument;
        [SerializeField] public bool m_BoolArgument;
    }

    // One inspector-made listener: a method named on a target object, with an event-defined or fixed argument.
    [Serializable]
    public class PersistentCall
    {
        [SerializeField] public Object m_Target;
        [SerializeField] public string m_MethodName;
        [SerializeField] public PersistentListenerMode m_Mode;
        [SerializeField] public ArgumentCache m_Arguments = new ArgumentCache();
        [SerializeField] public UnityEventCallState m_CallState = UnityEventCallState.RuntimeOnly;

        public PersistentCall()
        {
        }

        public PersistentCall(Object target, string methodName, PersistentListenerMode mode = PersistentListenerMode.EventDefined)
        {
            m_Target = target;
            m_MethodName = methodName;
            m_Mode = mode;
        }

        internal void Invoke(Type[] eventArgTypes, object[] eventArgs)
        {
            // Only Off stops a call here, so RuntimeOnly calls also run outside Play mode in this
            // stub, whereas Unity runs them only while playing.
            if (m_CallState == UnityEventCallState.Off || m_Target == null || string.IsNullOrEmpty(m_MethodName)) return;
            var args = m_Arguments ?? new ArgumentCache();
            Type[] types;
            object[] values;
            switch (m_Mode)
            {
                case PersistentListenerMode.EventDefined:
                    types = eventArgTypes;
                    values = eventArgs;
                    break;
                case PersistentListenerMode.Void:
                    types = Type.EmptyTypes;
                    values = Array.Empty<object>();
                    break;
                case PersistentListenerMode.Object:
                    types = new[] { typeof(Object) };
                    values = new object[] { args.m_ObjectArgument };
                    break;
                case PersistentListenerMode.Int:
                    types = new[] { typeof(int) };
                    values = new object[] { args.m_IntArgument };
                    break;
                case PersistentListenerMode.Float:
                    types = new[] { typeof(float) };
                    values = new object[] { args.m_FloatArgument };
                    break;
                case PersistentListenerMode.String:
                    types = new[] { typeof(string) };
                    values = new object[] { args.m_StringArgument };
                    break;
                default:
                    types = new[] { typeof(bool) };
                    values = new object[] { args.m_BoolArgument };
                    break;
            }

            var method = FindMethod(m_Target.GetType(), m_MethodName, types, m_Mode == PersistentListenerMode.Object);
            if (method == null)
            {
                Debug.LogError($"UnityEvent: no method {m_MethodName}({string.Join(", ", types.Select(t => t.Name))}) on {m_Target}");
                return;
            }

            if (m_Mode == PersistentListenerMode.Object && values[0] != null && !method.GetParameters()[0].ParameterType.IsInstanceOfType(values[0]))
                values[0] = null;
            try
            {
                method.Invoke(m_Target, values);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        private static MethodInfo FindMethod(Type type, string name, Type[] argTypes, bool anyObjectType)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    var ps = m.GetParameters();
                    if (ps.Length != argTypes.Length) continue;
                    bool fits = true;
                    for (int i = 0; i < ps.Length && fits; i++)
                        fits = ps[i].ParameterType.IsAssignableFrom(argTypes[i]) || (anyObjectType && argTypes[i].IsAssignableFrom(ps[i].ParameterType));
                    if (fits) return m;
                }
            }

            return null;
        }
    }

    [Serializable]
    public class PersistentCallGroup
    {
        [SerializeField] public List<PersistentCall> m_Calls = new List<PersistentCall>();
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] private PersistentCallGroup m_PersistentCalls = new PersistentCallGroup();

        public int GetPersistentEventCount() => m_PersistentCalls?.m_Calls?.Count ?? 0;

        public abstract void RemoveAllListeners();

        // Inspector listeners run first, then the ones added in code, as in Unity.
        protected void InvokePersistent(Type[] argTypes, object[] args)
        {
            var calls = m_PersistentCalls?.m_Calls;
            if (calls == null) return;
            foreach (var call in calls.ToArray())
                call?.Invoke(argTypes, args);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] private List<UnityAction> m_Runtime;

        private List<UnityAction> Runtime => m_Runtime ??= new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            if (call != null) Runtime.Add(call);
        }

        public void RemoveListener(UnityAction call) => Runtime.RemoveAll(c => c == call);

        public override void RemoveAllListeners() => Runtime.Clear();

        public void Invoke()
        {
            InvokePersistent(Type.EmptyTypes, Array.Empty<object>());
            foreach (var call in Runtime.ToArray())
                call();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] private List<UnityAction<T0>> m_Runtime;

        private List<UnityAction<T0>> Runtime => m_Runtime ??= new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            if (call != null) Runtime.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call) => Runtime.RemoveAll(c => c == call);

        public override void RemoveAllListeners() => Runtime.Clear();

        public void Invoke(T0 arg0)
        {
            InvokePersistent(new[] { typeof(T0) }, new object[] { arg0 });
            foreach (var call in Runtime.ToArray())
                call(arg0);
        }
    }
}
