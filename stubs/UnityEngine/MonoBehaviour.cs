// Stand-in for UnityEngine.MonoBehaviour: Awake/OnEnable/Start/Update/FixedUpdate/LateUpdate/OnDisable/OnDestroy by name,
// coroutines and Invoke, all run by FrameLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private static readonly List<MonoBehaviour> _all = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> _pendingStart = new List<MonoBehaviour>();
        private readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private readonly List<(string method, float time, float repeat)> _invokes = new List<(string, float, float)>();
        private CancellationTokenSource _destroyCancellation;
        internal bool Started;

        public bool useGUILayout { get; set; }

        public CancellationToken destroyCancellationToken => (_destroyCancellation ??= new CancellationTokenSource()).Token;

        public static void print(object message) => Debug.Log(message);

        internal override void OnAwake()
        {
            _all.Add(this);
            Call("Awake");
        }

        internal override void OnEnabled()
        {
            Call("OnEnable");
            if (!Started && !_pendingStart.Contains(this)) _pendingStart.Add(this);
        }

        internal override void OnDisabled()
        {
            // Coroutines are dropped on every disable here; Unity stops them when the GameObject
            // is deactivated but keeps them running when only the component's enabled flag is
            // cleared.
            _coroutines.Clear();
            Call("OnDisable");
        }

        internal override void OnDestroyed()
        {
            _all.Remove(this);
            _pendingStart.Remove(this);
            Call("OnDestroy");
            _destroyCancellation?.Cancel();
        }

        private void Call(string method)
        {
            var info = LifecycleMethods.Find(GetType(), method);
            if (info != null) LifecycleMethods.Invoke(this, info, null);
        }

        internal static void RunStarts()
        {
            while (_pendingStart.Count > 0)
            {
                var batch = _pendingStart.ToArray();
                _pendingStart.Clear();
                foreach (var mb in batch)
                {
                    if (mb.Started || !mb.isActiveAndEnabled) continue;
                    mb.Started = true;
                    mb.Call("Start");
                }
            }
        }

        internal static void RunAll(string method)
        {
            foreach (var mb in _all.ToArray())
            {
                if (!mb.Started || !mb.isActiveAndEnabled) continue;
                mb.Call(method);
            }
        }

        // Messages sent to every live behaviour (OnApplicationQuit, OnApplicationFocus, ...).
        public static void Broadcast(string method, object arg = null)
        {
            foreach (var mb in _all.ToArray())
            {
                var info = LifecycleMethods.Find(mb.GetType(), method);
                if (info != null && !mb.IsDestroyed) LifecycleMethods.Invoke(mb, info, arg);
            }
        }

        internal static void RunCoroutines()
        {
            foreach (var mb in _all.ToArray())
            {
                if (mb.IsDestroyed) continue;
                mb.RunInvokes();
                if (!mb.isActiveAndEnabled) continue;
                foreach (var co in mb._coroutines.ToArray())
                    if (!co.Step())
                        mb._coroutines.Remove(co);
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(routine);
            if (!co.Step()) return co;
            _coroutines.Add(co);
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var info = LifecycleMethods.Find(GetType(), methodName);
            return StartCoroutine((IEnumerator)info.Invoke(this, null));
        }

        public void StopCoroutine(Coroutine routine) => _coroutines.Remove(routine);

        public void StopCoroutine(IEnumerator routine) => _coroutines.RemoveAll(c => c.Root == routine);

        public void StopAllCoroutines() => _coroutines.Clear();

        public void Invoke(string methodName, float time) => _invokes.Add((methodName, Time.time + time, -1f));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            _invokes.Add((methodName, Time.time + time, repeatRate));

        public void CancelInvoke() => _invokes.Clear();

        public void CancelInvoke(string methodName) => _invokes.RemoveAll(i => i.method == methodName);

        public bool IsInvoking(string methodName) => _invokes.Any(i => i.method == methodName);

        private void RunInvokes()
        {
            for (int i = 0; i < _invokes.Count; i++)
            {
                var (method, time, repeat) = _invokes[i];
                if (time > Time.time) continue;
                if (repeat >= 0) _invokes[i] = (method, time + Math.Max(repeat, Time.deltaTime), repeat);
                else _invokes.RemoveAt(i--);
                // A name that matches no method is skipped without any message here, while Unity
                // logs an error for it.
                Call(method);
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private Func<bool> _waiting;
        internal readonly IEnumerator Root;
        internal bool Done;

        internal Coroutine(IEnumerator routine)
        {
            Root = routine;
            _stack.Push(routine);
        }

        // Advances until the routine waits; false once it has finished.
        internal bool Step()
        {
            if (_waiting != null)
            {
                if (!_waiting()) return true;
                _waiting = null;
            }

            while (_stack.Count > 0)
            {
                var top = _stack.Peek();
                if (!top.MoveNext())
                {
                    _stack.Pop();
                    continue;
                }

                switch (top.Current)
                {
                    // WaitForEndOfFrame and WaitForFixedUpdate resume at the next coroutine step,
                    // just like null, not at the end of the frame or after the fixed update as in
                    // Unity.
                    case null:
                    case WaitForEndOfFrame _:
                    case WaitForFixedUpdate _:
                        return true;
                    case WaitForSeconds wait:
                        float until = Time.time + wait.Seconds;
                        _waiting = () => Time.time >= until;
                        return true;
                    case WaitForSecondsRealtime real:
                        float realUntil = Time.unscaledTime + real.waitTime;
                        _waiting = () => Time.unscaledTime >= realUntil;
                        return true;
                    case Coroutine other:
                        _waiting = () => other.Done;
                        return true;
                    case CustomYieldInstruction custom:
                        _waiting = () => !custom.keepWaiting;
                        return true;
                    case AsyncOperation op:
                        _waiting = () => op.isDone;
                        return true;
                    case IEnumerator nested:
                        _stack.Push(nested);
                        continue;
                    default:
                        return true;
                }
            }

            Done = true;
            return false;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        private readonly float _until;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
            _until = Time.unscaledTime + time;
        }

        public override bool keepWaiting => Time.unscaledTime < _until;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitUntil(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        public override bool keepWaiting => !_predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitWhile(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        public override bool keepWaiting => _predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; protected internal set; }
        public float progress { get; protected internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        /// <summary>
        /// This stub raises completed only from Complete, so a handler added after completion never
        /// runs; Unity calls such a late handler at once.
        /// </summary>
        public event Action<AsyncOperation> completed;

        protected internal void Complete()
        {
            isDone = true;
            progress = 1f;
            completed?.Invoke(this);
        }
    }
}
