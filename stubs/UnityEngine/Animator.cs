// Stand-in for UnityEngine.Animator: runs a RuntimeAnimatorController's layers each frame (after Update), with parameters,
// transitions, Play/CrossFade, the StateMachineBehaviour callbacks, the clips' animation events (sent as messages to
// the object) and their float curves (driving the parameters of the same name). Nothing is posed: only the state machine runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [SerializeField] private RuntimeAnimatorController m_Controller;
        public bool keepAnimatorStateOnDisable;
        /// <summary>
        /// Only stored: no root motion ever moves the object here, where Unity applies the clips'
        /// root motion when this is set.
        /// </summary>
        public bool applyRootMotion;

        private Layer[] _layers;
        private Dictionary<int, Param> _params;
        private readonly Dictionary<object, StateMachineBehaviour[]> _behaviours = new Dictionary<object, StateMachineBehaviour[]>();
        private readonly HashSet<string> _warned = new HashSet<string>();
        private int _generation;

        public float speed { get; set; } = 1f;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_Controller;
            set
            {
                if (m_Controller == value) return;
                m_Controller = value;
                DropBehaviours();
                Rebind();
            }
        }

        /// <summary>
        /// This stays false until some call or the first update binds the controller, whereas Unity
        /// initializes an enabled Animator that has a controller on its own.
        /// </summary>
        public bool isInitialized => Bound;
        public int layerCount => m_Controller != null ? m_Controller.layers.Count : 0;
        public int parameterCount => m_Controller != null ? m_Controller.parameters.Count : 0;
        public AnimatorControllerParameter[] parameters =>
            m_Controller != null ? m_Controller.parameters.ToArray() : Array.Empty<AnimatorControllerParameter>();

#pragma warning disable CA2255 // the stand-in hooks itself into the frame loop when the assembly loads
        [ModuleInitializer]
#pragma warning restore CA2255
        internal static void Hook()
        {
            FrameLoop.Update += UpdateAll;
        }

        private static void UpdateAll()
        {
            foreach (var animator in FindObjectsOfType<Animator>())
                if (animator.isActiveAndEnabled)
                    animator.Update(Time.deltaTime);
        }

        // Crc32 of the name, as Unity hashes state and parameter names.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }

            return unchecked((int)~crc);
        }

        // ---- parameters ----

        public void SetFloat(string name, float value) => Set(name, AnimatorControllerParameterType.Float, p => p.Float = value);
        public void SetFloat(int id, float value) => Set(id, AnimatorControllerParameterType.Float, p => p.Float = value);
        public float GetFloat(string name) => Get(name, AnimatorControllerParameterType.Float)?.Float ?? 0f;
        public float GetFloat(int id) => Get(id, AnimatorControllerParameterType.Float)?.Float ?? 0f;

        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            float current = GetFloat(name);
            float t = dampTime > 0f ? Mathf.Clamp01(deltaTime / dampTime) : 1f;
            SetFloat(name, current + (value - current) * t);
        }

        public void SetInteger(string name, int value) => Set(name, AnimatorControllerParameterType.Int, p => p.Int = value);
        public void SetInteger(int id, int value) => Set(id, AnimatorControllerParameterType.Int, p => p.Int = value);
        public int GetInteger(string name) => Get(name, AnimatorControllerParameterType.Int)?.Int ?? 0;
        public int GetInteger(int id) => Get(id, AnimatorControllerParameterType.Int)?.Int ?? 0;

        public void SetBool(string name, bool value) => Set(name, AnimatorControllerParameterType.Bool, p => p.Bool = value);
        public void SetBool(int id, bool value) => Set(id, AnimatorControllerParameterType.Bool, p => p.Bool = value);
        public bool GetBool(string name) => Get(name, AnimatorControllerParameterType.Bool)?.Bool ?? false;
        public bool GetBool(int id) => Get(id, AnimatorControllerParameterType.Bool)?.Bool ?? false;

        public void SetTrigger(string name) => Set(name, AnimatorControllerParameterType.Trigger, p => p.Bool = true);
        public void SetTrigger(int id) => Set(id, AnimatorControllerParameterType.Trigger, p => p.Bool = true);
        public void ResetTrigger(string name) => Set(name, AnimatorControllerParameterType.Trigger, p => p.Bool = false);
        public void ResetTrigger(int id) => Set(id, AnimatorControllerParameterType.Trigger, p => p.Bool = false);

        private void Set(string name, AnimatorControllerParameterType type, Action<Param> write)
        {
            var p = Find(StringToHash(name), type, name);
            if (p != null) write(p);
        }

        private void Set(int id, AnimatorControllerParameterType type, Action<Param> write)
        {
            var p = Find(id, type, id.ToString());
            if (p != null) write(p);
        }

        private Param Get(string name, AnimatorControllerParameterType type) => Find(StringToHash(name), type, name);

        private Param Get(int id, AnimatorControllerParameterType type) => Find(id, type, id.ToString());

        private Param Find(int hash, AnimatorControllerParameterType type, string label)
        {
            // With no controller, the call does nothing and logs nothing, where Unity warns that
            // the Animator is not playing an AnimatorController.
            if (!Bind()) return null;
            if (!_params.TryGetValue(hash, out var p))
            {
                WarnOnce("Parameter '" + label + "' does not exist.");
                return null;
            }

            if (p.Type != type)
            {
                WarnOnce("Parameter type '" + type + "' does not match '" + label + "' (" + p.Type + ").");
                return null;
            }

            return p;
        }

        private bool Condition(AnimatorCondition c)
        {
            if (!_params.TryGetValue(StringToHash(c.parameter), out var p)) return false;
            float number = p.Type == AnimatorControllerParameterType.Int ? p.Int : p.Float;
            switch (c.mode)
            {
                case AnimatorConditionMode.If: return p.Bool;
                case AnimatorConditionMode.IfNot: return !p.Bool;
                case AnimatorConditionMode.Greater: return number > c.threshold;
                case AnimatorConditionMode.Less: return number < c.threshold;
                case AnimatorConditionMode.Equals: return Math.Abs(number - c.threshold) < 1e-6f;
                case AnimatorConditionMode.NotEqual: return Math.Abs(number - c.threshold) >= 1e-6f;
                default: return false;
            }
        }

        // ---- states ----

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            Request(stateName, l => l.Data.Find(stateName), layer, normalizedTime, 0f);

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            Request(stateNameHash.ToString(), l => l.Data.Find(stateNameHash), layer, normalizedTime, 0f);

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1,
            float normalizedTimeOffset = float.NegativeInfinity) =>
            Request(stateName, l => l.Data.Find(stateName), layer, normalizedTimeOffset, Math.Max(normalizedTransitionDuration, 0f));

        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1,
            float normalizedTimeOffset = float.NegativeInfinity) =>
            Request(stateHashName.ToString(), l => l.Data.Find(stateHashName), layer, normalizedTimeOffset,
                Math.Max(normalizedTransitionDuration, 0f));

        // Unity applies Play and CrossFade at the animator's next update.
        private void Request(string label, Func<Layer, AnimatorState> find, int layer, float time, float fade)
        {
            if (!Bind()) return;
            for (int i = 0; i < _layers.Length; i++)
            {
                if (layer >= 0 && i != layer) continue;
                var state = find(_layers[i]);
                if (state == null) continue;
                _layers[i].Pending = new PlayRequest { State = state, Time = time, Fade = fade };
                return;
            }

            WarnOnce("Animator.GotoState: State could not be found (" + label + ")");
        }

        public bool HasState(int layerIndex, int stateID) => Bind() && layerIndex >= 0 && layerIndex < _layers.Length &&
                                                             _layers[layerIndex].Data.Find(stateID) != null;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (!Bind() || layerIndex < 0 || layerIndex >= _layers.Length) return default;
            var l = _layers[layerIndex];
            if (l.Current != null) return Info(l, l.Current);
            var first = l.Data.Default;
            return first != null ? new AnimatorStateInfo(l.Data.name, first, 0f, 1f) : default;
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            if (!Bind() || layerIndex < 0 || layerIndex >= _layers.Length || _layers[layerIndex].Next == null) return default;
            return Info(_layers[layerIndex], _layers[layerIndex].Next);
        }

        public bool IsInTransition(int layerIndex) =>
            Bind() && layerIndex >= 0 && layerIndex < _layers.Length && _layers[layerIndex].Next != null;

        public int GetLayerIndex(string layerName) => m_Controller != null ? m_Controller.layers.FindIndex(l => l.name == layerName) : -1;

        public string GetLayerName(int layerIndex) => m_Controller?.layers[layerIndex].name;

        public float GetLayerWeight(int layerIndex) => Bind() ? _layers[layerIndex].Weight : 0f;

        public void SetLayerWeight(int layerIndex, float weight)
        {
            if (Bind()) _layers[layerIndex].Weight = weight;
        }

        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            if (!Bind()) return null;
            return m_Controller.layers.SelectMany(l => l.states.Select(s => (object)s).Append(l))
                .SelectMany(Behaviours).OfType<T>().FirstOrDefault();
        }

        // Back to the default states and parameter values; the defaults are entered at the next update.
        public void Rebind()
        {
            _layers = null;
            _params = null;
            _generation++;
        }

        internal override void OnDisabled()
        {
            if (!keepAnimatorStateOnDisable) Rebind();
        }

        internal override void OnDestroyed() => DropBehaviours();

        // Advances every layer by deltaTime (scaled by speed); called each frame by the frame loop.
        public void Update(float deltaTime)
        {
            if (!Bind()) return;
            int generation = _generation;
            float dt = deltaTime * speed;
            foreach (var layer in _layers)
            {
                if (generation != _generation) return;
                UpdateLayer(layer, dt, generation);
                if (generation == _generation && layer.Current != null) Drive(layer.Current);
            }
        }

        // The current state's clip curves, at its clip time, into the float parameters of their names.
        private void Drive(Playing p)
        {
            // Only the current state's curves are read. The next state's curves during a
            // transition and the layer weight are not blended in, as Unity blends animated
            // parameters.
            float clip = p.State.loop ? p.Normalized - Mathf.Floor(p.Normalized) : Mathf.Min(p.Normalized, 1f);
            foreach (var curve in p.State.curves)
                SetFloat(curve.Key, curve.Value.Evaluate(clip * p.State.length));
        }

        private void UpdateLayer(Layer l, float dt, int generation)
        {
            if (l.Current == null)
            {
                // First update: the default state, or the state asked for by a Play made before it.
                var request = l.Pending;
                l.Pending = null;
                var first = request?.State ?? l.Data.Default;
                if (first == null) return;
                foreach (var b in l.LayerBehaviours) Guard(() => b.OnStateMachineEnter(this, StringToHash(l.Data.name)));
                if (generation != _generation) return;
                l.Current = Start(first, request == null || float.IsNegativeInfinity(request.Time) ? 0f : request.Time);
                Enter(l, l.Current);
                return;
            }

            if (l.Pending != null && ApplyRequest(l, generation)) return;

            Advance(l.Current, dt);
            if (l.Next != null)
            {
                Advance(l.Next, dt);
                l.Elapsed += dt;
                if (l.Elapsed >= l.Duration)
                {
                    var old = l.Current;
                    l.Current = l.Next;
                    l.Next = null;
                    Exit(l, old);
                    if (generation == _generation) Tick(l, l.Current);
                    return;
                }

                Tick(l, l.Current);
                if (generation == _generation && l.Next != null) Tick(l, l.Next);
                return;
            }

            var transition = Choose(l);
            if (transition == null)
            {
                Tick(l, l.Current);
                return;
            }

            foreach (var c in transition.conditions)
                if (_params.TryGetValue(StringToHash(c.parameter), out var p) && p.Type == AnimatorControllerParameterType.Trigger)
                    p.Bool = false;
            float seconds = transition.hasFixedDuration ? transition.duration : transition.duration * EffectiveLength(l.Current);
            Begin(l, l.Data.Find(transition.destination), transition.offset, seconds, generation);
        }

        private bool ApplyRequest(Layer l, int generation)
        {
            var request = l.Pending;
            l.Pending = null;
            bool keepTime = float.IsNegativeInfinity(request.Time);
            if (request.Fade <= 0f && keepTime && l.Next == null && l.Current.State == request.State)
                return false; // already playing: Play leaves it running

            float start = keepTime ? 0f : request.Time;
            if (request.Fade > 0f)
            {
                if (l.Next != null)
                {
                    var dropped = l.Next;
                    l.Next = null;
                    Exit(l, dropped);
                }

                Begin(l, request.State, start, request.Fade * EffectiveLength(l.Current), generation);
                return true;
            }

            var old = l.Current;
            var next = l.Next;
            var fresh = Start(request.State, start);
            l.Current = fresh;
            l.Next = null;
            if (old.State == request.State)
            {
                Exit(l, old);
                if (generation == _generation) Enter(l, fresh);
            }
            else
            {
                Enter(l, fresh);
                if (generation == _generation) Exit(l, old);
            }

            if (next != null && generation == _generation) Exit(l, next);
            return true;
        }

        // A transition starts: the destination is entered now; the source is left when the transition ends.
        private void Begin(Layer l, AnimatorState destination, float offset, float seconds, int generation)
        {
            if (destination == null)
            {
                Tick(l, l.Current);
                return;
            }

            var old = l.Current;
            var target = Start(destination, offset);
            if (seconds <= 0f)
            {
                l.Current = target;
                Enter(l, target);
                if (generation == _generation) Exit(l, old);
                return;
            }

            l.Next = target;
            l.Elapsed = 0f;
            l.Duration = seconds;
            Enter(l, target);
            if (generation == _generation) Tick(l, old);
        }

        private AnimatorStateTransition Choose(Layer l)
        {
            foreach (var t in l.Data.anyStateTransitions)
                if ((t.canTransitionToSelf || t.destination != l.Current.State.name) && Ready(t, l.Current))
                    return t;
            foreach (var t in l.Current.State.transitions)
                if (Ready(t, l.Current))
                    return t;
            return null;
        }

        private bool Ready(AnimatorStateTransition t, Playing from)
        {
            if (!t.hasExitTime && t.conditions.Count == 0) return false;
            if (t.hasExitTime && !Crossed(from, t.exitTime)) return false;
            return t.conditions.All(Condition);
        }

        // Exit times below 1 come round on every loop; larger ones once reached.
        private static bool Crossed(Playing p, float exitTime)
        {
            if (exitTime >= 1f) return p.Normalized >= exitTime;
            float k = Mathf.Floor(p.Normalized - exitTime);
            if (k < 0f) return false;
            float mark = k + exitTime;
            return mark > p.Previous && mark <= p.Normalized;
        }

        private Playing Start(AnimatorState state, float normalizedTime) => new Playing
        {
            State = state, Normalized = normalizedTime, Previous = normalizedTime, Behaviours = Behaviours(state)
        };

        private void Advance(Playing p, float dt)
        {
            p.Previous = p.Normalized;
            float rate = p.State.speed * Multiplier(p.State);
            p.Normalized += p.State.length > 0f ? dt * rate / p.State.length : (dt != 0f ? 1f : 0f);
            // The clip's events whose time the state passed in this step (each loop again when the state loops).
            foreach (var e in p.State.events.ToArray())
            {
                float mark = p.State.length > 0f ? e.time / p.State.length : 0f;
                // Each event is sent with no argument, so a receiver never gets the event's
                // parameter value that Unity passes to a one-argument method.
                for (float k = Mathf.Floor(p.Previous); k <= Mathf.Floor(p.Normalized) && (p.State.loop || k < 1f); k++)
                    if (k + mark > p.Previous && k + mark <= p.Normalized)
                        gameObject.SendMessage(e.functionName, SendMessageOptions.RequireReceiver);
            }
        }

        private float Multiplier(AnimatorState state)
        {
            if (string.IsNullOrEmpty(state.speedParameter) || _params == null) return 1f;
            return _params.TryGetValue(StringToHash(state.speedParameter), out var p) ? p.Float : 1f;
        }

        private float EffectiveLength(Playing p)
        {
            float rate = Mathf.Abs(p.State.speed * Multiplier(p.State));
            return rate > 0f ? p.State.length / rate : p.State.length;
        }

        private AnimatorStateInfo Info(Layer l, Playing p) => new AnimatorStateInfo(l.Data.name, p.State, p.Normalized, Multiplier(p.State));

        private void Enter(Layer l, Playing p)
        {
            // These positions are set once, on entry, and then held; Unity instead samples the
            // clip's pose every frame.
            foreach (var pose in p.State.localPosition)
                if ((pose.Key.Length == 0 ? transform : transform.Find(pose.Key)) is Transform posed) posed.localPosition = pose.Value;
            Call(l, p, (b, info) => b.OnStateEnter(this, info, l.Index));
        }

        private void Tick(Layer l, Playing p) => Call(l, p, (b, info) => b.OnStateUpdate(this, info, l.Index));

        private void Exit(Layer l, Playing p) => Call(l, p, (b, info) => b.OnStateExit(this, info, l.Index));

        private void Call(Layer l, Playing p, Action<StateMachineBehaviour, AnimatorStateInfo> callback)
        {
            int generation = _generation;
            foreach (var b in p.Behaviours.Concat(l.LayerBehaviours))
            {
                if (generation != _generation || IsDestroyed) return;
                var info = Info(l, p);
                Guard(() => callback(b, info));
            }
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // ---- binding ----

        private bool Bound => _layers != null;

        private bool Bind()
        {
            if (m_Controller == null) return false;
            if (_layers != null) return true;
            _params = new Dictionary<int, Param>();
            foreach (var p in m_Controller.parameters)
                _params[StringToHash(p.name)] = new Param
                {
                    Type = p.type, Float = p.defaultFloat, Int = p.defaultInt,
                    Bool = p.type != AnimatorControllerParameterType.Trigger && p.defaultBool
                };
            _layers = m_Controller.layers.Select((data, i) => new Layer
            {
                Index = i, Data = data, Weight = i == 0 ? 1f : data.defaultWeight, LayerBehaviours = Behaviours(data)
            }).ToArray();
            return true;
        }

        // Each Animator has its own copies of the behaviours on its controller, as in Unity.
        private StateMachineBehaviour[] Behaviours(object owner)
        {
            if (_behaviours.TryGetValue(owner, out var list)) return list;
            var source = owner is AnimatorState s ? s.behaviours : ((AnimatorControllerLayer)owner).behaviours;
            list = (source ?? new List<StateMachineBehaviour>()).Where(b => b != null).Select(b => Instantiate(b)).ToArray();
            _behaviours[owner] = list;
            return list;
        }

        private void DropBehaviours()
        {
            foreach (var b in _behaviours.Values.SelectMany(x => x))
                DestroyImmediate(b);
            _behaviours.Clear();
        }

        private void WarnOnce(string message)
        {
            if (_warned.Add(message)) Debug.LogWarning(message + " (" + name + ")");
        }

        private sealed class Param
        {
            public AnimatorControllerParameterType Type;
            public float Float;
            public int Int;
            public bool Bool;
        }

        private sealed class Playing
        {
            public AnimatorState State;
            public float Normalized;
            public float Previous;
            public StateMachineBehaviour[] Behaviours;
        }

        private sealed class PlayRequest
        {
            public AnimatorState State;
            public float Time;
            public float Fade;
        }

        private sealed class Layer
        {
            public int Index;
            public AnimatorControllerLayer Data;
            public float Weight;
            public StateMachineBehaviour[] LayerBehaviours;
            public Playing Current;
            public Playing Next;
            public float Elapsed;
            public float Duration;
            public PlayRequest Pending;
        }
    }
}
