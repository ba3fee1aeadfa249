// Stand-in for UnityEngine.InputSystem.InputAction: bindings to device controls, started/performed/canceled and ReadValue<T>().
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.Utilities;

// Single-path bindings and 2DVector/1DAxis composites; interactions and processors are kept but not applied
// (default press behaviour only).
namespace UnityEngine.InputSystem
{
    public enum InputActionType
    {
        Value,
        Button,
        PassThrough
    }

    public enum InputActionPhase
    {
        Disabled,
        Waiting,
        Started,
        Performed,
        Canceled
    }

    public sealed class InputAction
    {
        public struct CallbackContext
        {
            internal InputAction m_Action;
            internal InputActionPhase m_Phase;
            internal object m_Value;
            internal InputControl m_Control;
            internal double m_Time;

            public InputAction action => m_Action;
            public InputActionPhase phase => m_Phase;
            public bool started => m_Phase == InputActionPhase.Started;
            public bool performed => m_Phase == InputActionPhase.Performed;
            public bool canceled => m_Phase == InputActionPhase.Canceled;
            public InputControl control => m_Control;
            public double time => m_Time;

            public TValue ReadValue<TValue>() where TValue : struct => m_Action.Convert<TValue>(m_Value);

            public object ReadValueAsObject() => m_Value;

            /// <summary>
            /// Compares against a fixed 0.5 whatever the control is, so a ButtonControl's own
            /// pressPoint is ignored here, though the Input System uses the control's press point.
            /// </summary>
            public bool ReadValueAsButton() => Magnitude(m_Value) >= ButtonControl.DefaultPressPoint;

            public override string ToString() => $"{{ action={m_Action} phase={m_Phase} value={m_Value ?? "none"} control={m_Control} }}";
        }

        internal readonly List<InputBinding> Bindings = new List<InputBinding>();
        internal bool InitialStateCheck;
        private List<Unit> m_Units;
        private bool m_UnitsDirty = true;
        private Unit m_Driving;
        private bool m_Actuated;
        private bool m_PendingInitialCheck;
        private object m_Value;
        private InputControl m_Control;

        public InputAction(string name = null, InputActionType type = default, string binding = null, string interactions = null,
            string processors = null, string expectedControlType = null)
        {
            this.name = name ?? "";
            this.type = type;
            this.interactions = interactions;
            this.processors = processors;
            this.expectedControlType = expectedControlType;
            if (!string.IsNullOrEmpty(binding))
                AddBindingInternal(new InputBinding(binding, this.name));
            InputSystem.EnsureInitialized();
        }

        public string name { get; }
        public InputActionType type { get; }
        public Guid id { get; internal set; } = Guid.NewGuid();
        public string expectedControlType { get; set; }
        public string interactions { get; }
        public string processors { get; }
        public InputActionMap actionMap { get; internal set; }
        public InputActionPhase phase { get; private set; } = InputActionPhase.Disabled;
        public bool enabled => phase != InputActionPhase.Disabled;
        public ReadOnlyArray<InputBinding> bindings => new ReadOnlyArray<InputBinding>(Bindings.ToArray());
        public InputControl activeControl => enabled ? m_Control : null;

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public TValue ReadValue<TValue>() where TValue : struct => Convert<TValue>(enabled ? m_Value : null);

        public object ReadValueAsObject() => enabled ? m_Value : null;

        public override string ToString() => actionMap != null ? $"{actionMap.name}/{name}" : name;

        public void Enable()
        {
            if (enabled) return;
            Resolve();
            m_Driving = null;
            m_Value = null;
            m_Control = null;
            m_PendingInitialCheck = type == InputActionType.Value || InitialStateCheck;
            m_Actuated = type == InputActionType.Button && !InitialStateCheck && m_Units.Any(u => u.IsPressed());
            phase = InputActionPhase.Waiting;
            InputSystem.EnabledActions.Add(this);
        }

        // An action in progress is canceled when it is disabled, as in the Input System.
        public void Disable()
        {
            if (!enabled) return;
            InputSystem.EnabledActions.Remove(this);
            if (phase == InputActionPhase.Started || phase == InputActionPhase.Performed)
            {
                var control = m_Control;
                m_Value = null;
                phase = InputActionPhase.Canceled;
                Fire(Note(InputActionPhase.Canceled, control));
            }

            phase = InputActionPhase.Disabled;
            m_Value = null;
            m_Control = null;
            m_Driving = null;
            m_Actuated = false;
        }

        internal void AddBindingInternal(InputBinding binding)
        {
            binding.action ??= name;
            Bindings.Add(binding);
            MarkDirty();
        }

        internal void MarkDirty() => m_UnitsDirty = true;

        internal TValue Convert<TValue>(object value) where TValue : struct
        {
            if (value == null) return default;
            if (value is TValue result) return result;
            throw new InvalidOperationException(
                $"Cannot read value of type '{typeof(TValue).Name}' from action '{this}' (its control gives values of type '{value.GetType().Name}')");
        }

        private static float Magnitude(object value)
        {
            switch (value)
            {
                case float f:
                    return Math.Abs(f);
                case Vector2 v:
                    return v.magnitude;
                default:
                    return 0f;
            }
        }

        private CallbackContext Note(InputActionPhase notePhase, InputControl control) => new CallbackContext
        {
            m_Action = this,
            m_Phase = notePhase,
            m_Value = notePhase == InputActionPhase.Canceled ? null : m_Value,
            m_Control = control,
            m_Time = Time.realtimeSinceStartup
        };

        internal void Fire(CallbackContext context)
        {
            var handlers = context.phase == InputActionPhase.Started ? started
                : context.phase == InputActionPhase.Performed ? performed
                : context.phase == InputActionPhase.Canceled ? canceled
                : null;
            if (handlers == null) return;
            foreach (Action<CallbackContext> handler in handlers.GetInvocationList())
            {
                try
                {
                    handler(context);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        // Works out the new phase and value from the devices' state; the callbacks to run go into notes.
        internal void Evaluate(List<CallbackContext> notes)
        {
            if (m_UnitsDirty) Resolve();
            var changed = new List<Unit>();
            foreach (var unit in m_Units)
            {
                var value = unit.ReadValue();
                if (!Equals(value, unit.Last)) changed.Add(unit);
                unit.Last = value;
            }

            bool initial = m_PendingInitialCheck;
            m_PendingInitialCheck = false;
            if (initial) changed = changed.Union(m_Units.Where(u => u.Magnitude() > 0f)).ToList();
            if (changed.Count == 0) return;

            switch (type)
            {
                case InputActionType.Button:
                {
                    var pressed = changed.FirstOrDefault(u => u.IsPressed()) ?? m_Units.FirstOrDefault(u => u.IsPressed());
                    if (!m_Actuated && pressed != null)
                    {
                        m_Value = pressed.Last;
                        m_Control = pressed.ActiveControl();
                        phase = InputActionPhase.Started;
                        notes.Add(Note(InputActionPhase.Started, m_Control));
                        phase = InputActionPhase.Performed;
                        notes.Add(Note(InputActionPhase.Performed, m_Control));
                    }
                    else if (m_Actuated && pressed == null && (phase == InputActionPhase.Started || phase == InputActionPhase.Performed))
                    {
                        m_Value = null;
                        phase = InputActionPhase.Waiting;
                        notes.Add(Note(InputActionPhase.Canceled, m_Control));
                    }
                    else if (pressed != null && phase == InputActionPhase.Performed)
                    {
                        m_Value = pressed.Last;
                    }

                    m_Actuated = pressed != null;
                    break;
                }
                case InputActionType.Value:
                {
                    // The control that moved last drives the action; when it comes back to rest another actuated one takes over.
                    var mover = changed.Where(u => u.Magnitude() > 0f).OrderByDescending(u => u.Magnitude()).FirstOrDefault();
                    // Any unit that changed to a non-zero value takes over, even one less actuated
                    // than the unit already driving; the Input System instead lets the most
                    // actuated control drive a Value action.
                    if (mover != null) m_Driving = mover;
                    else if (m_Driving == null || m_Driving.Magnitude() <= 0f)
                        m_Driving = m_Units.Where(u => u.Magnitude() > 0f).OrderByDescending(u => u.Magnitude()).FirstOrDefault();

                    if (m_Driving != null)
                    {
                        var value = m_Driving.Last;
                        m_Control = m_Driving.ActiveControl();
                        if (phase == InputActionPhase.Waiting)
                        {
                            m_Value = value;
                            phase = InputActionPhase.Started;
                            notes.Add(Note(InputActionPhase.Started, m_Control));
                            phase = InputActionPhase.Performed;
                            notes.Add(Note(InputActionPhase.Performed, m_Control));
                        }
                        else if (!Equals(value, m_Value))
                        {
                            m_Value = value;
                            notes.Add(Note(InputActionPhase.Performed, m_Control));
                        }
                    }
                    else if (phase == InputActionPhase.Started || phase == InputActionPhase.Performed)
                    {
                        m_Value = null;
                        phase = InputActionPhase.Waiting;
                        notes.Add(Note(InputActionPhase.Canceled, m_Control));
                    }

                    break;
                }
                default:
                {
                    foreach (var unit in changed)
                    {
                        m_Value = unit.Last;
                        m_Control = unit.ActiveControl();
                        phase = InputActionPhase.Performed;
                        notes.Add(Note(InputActionPhase.Performed, m_Control));
                    }

                    break;
                }
            }
        }

        // Bindings -> units: a single control, or a composite made of its parts' controls. The binding mask and device
        // list of the map or asset filter them.
        private void Resolve()
        {
            m_UnitsDirty = false;
            m_Driving = null;
            var mask = actionMap?.bindingMask ?? actionMap?.asset?.bindingMask;
            var devices = actionMap?.devices ?? actionMap?.asset?.devices;
            var units = new List<Unit>();
            for (int i = 0; i < Bindings.Count; i++)
            {
                var b = Bindings[i];
                if (b.isComposite)
                {
                    var unit = Unit.Composite(b.path, this);
                    int j = i + 1;
                    for (; j < Bindings.Count && Bindings[j].isPartOfComposite; j++)
                    {
                        var part = Bindings[j];
                        if (mask.HasValue && !mask.Value.Matches(part)) continue;
                        foreach (var control in ResolvePath(part.path, devices))
                            unit.Parts.Add((part.name ?? "", control));
                    }

                    i = j - 1;
                    if (unit.Kind != null && unit.Parts.Count > 0) units.Add(unit);
                }
                else if (!b.isPartOfComposite)
                {
                    if (mask.HasValue && !mask.Value.Matches(b)) continue;
                    foreach (var control in ResolvePath(b.path, devices))
                        units.Add(Unit.Single(control));
                }
            }

            foreach (var unit in units)
                unit.Last = unit.ReadValue();
            m_Units = units;
        }

        // "<Keyboard>/w", "<Mouse>/position", "<Pointer>/press", "<Touchscreen>/touch0/position", "*/scroll/y".
        private static IEnumerable<InputControl> ResolvePath(string path, ReadOnlyArray<InputDevice>? only)
        {
            if (string.IsNullOrEmpty(path)) yield break;
            string layout, rest;
            path = path.TrimStart('/');
            if (path.StartsWith("<"))
            {
                int close = path.IndexOf('>');
                if (close < 0) yield break;
                layout = path.Substring(1, close - 1);
                rest = path.Substring(close + 1).TrimStart('/');
            }
            else
            {
                // Without angle brackets the path must start with a layout name and a slash, so a
                // usage path such as "{Submit}" resolves to nothing here, while the Input System
                // looks it up by usage.
                int slash = path.IndexOf('/');
                if (slash < 0) yield break;
                layout = path.Substring(0, slash);
                rest = path.Substring(slash + 1);
            }

            foreach (var device in InputSystem.devices)
            {
                if (only.HasValue && !only.Value.Contains(device)) continue;
                if (!device.MatchesLayout(layout)) continue;
                var control = device.TryGetChildControl(rest);
                if (control != null) yield return control;
            }
        }

        private sealed class Unit
        {
            private InputControl m_Control;
            public string Kind;
            private float m_Min = -1f, m_Max = 1f;
            private int m_Mode;
            public readonly List<(string part, InputControl control)> Parts = new List<(string, InputControl)>();
            public object Last;

            public static Unit Single(InputControl control) => new Unit { m_Control = control };

            // "2DVector", "2DVector(mode=2)", "Dpad", "1DAxis(minValue=-1,maxValue=1)", "Axis".
            public static Unit Composite(string path, InputAction owner)
            {
                var unit = new Unit();
                string text = path ?? "";
                int open = text.IndexOf('(');
                string kind = (open < 0 ? text : text.Substring(0, open)).Trim();
                var args = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
                if (open >= 0)
                {
                    foreach (var pair in text.Substring(open + 1).TrimEnd(')').Split(','))
                    {
                        var kv = pair.Split('=');
                        if (kv.Length == 2 && float.TryParse(kv[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var f))
                            args[kv[0].Trim()] = f;
                    }
                }

                if (kind.Equals("2DVector", StringComparison.OrdinalIgnoreCase) || kind.Equals("Dpad", StringComparison.OrdinalIgnoreCase))
                {
                    unit.Kind = "2DVector";
                    unit.m_Mode = args.TryGetValue("mode", out var mode) ? (int)mode : 0;
                }
                else if (kind.Equals("1DAxis", StringComparison.OrdinalIgnoreCase) || kind.Equals("Axis", StringComparison.OrdinalIgnoreCase))
                {
                    // Only minValue and maxValue are read and any other argument, such as
                    // whichSideWins, is dropped, so holding both sides always gives the midpoint;
                    // the Input System does that only with its default whichSideWins.
                    unit.Kind = "1DAxis";
                    if (args.TryGetValue("minValue", out var min)) unit.m_Min = min;
                    if (args.TryGetValue("maxValue", out var max)) unit.m_Max = max;
                }
                else
                {
                    // Composites the Input System supports, such as ButtonWithOneModifier or
                    // 3DVector, are left with no Kind here, so Resolve drops the whole composite
                    // along with its parts.
                    Debug.LogWarning($"Input System stand-in: composite '{kind}' on action '{owner}' is not supported; binding ignored");
                }

                return unit;
            }

            private float Part(string name, bool digital)
            {
                float best = 0f;
                foreach (var (part, control) in Parts)
                {
                    if (!part.Equals(name, StringComparison.OrdinalIgnoreCase)) continue;
                    float v = control.EvaluateMagnitude();
                    if (digital) v = v >= PressPoint(control) ? 1f : 0f;
                    best = Math.Max(best, v);
                }

                return best;
            }

            public object ReadValue()
            {
                if (m_Control != null) return m_Control.ReadValueAsObject();
                if (Kind == "2DVector")
                {
                    // Modes as in the Input System: 0 DigitalNormalized (default), 1 Digital, 2 Analog.
                    bool digital = m_Mode != 2;
                    var v = new Vector2(Part("right", digital) - Part("left", digital), Part("up", digital) - Part("down", digital));
                    return m_Mode == 0 && v.sqrMagnitude > 0f ? v.normalized : v;
                }

                float positive = Part("positive", false), negative = Part("negative", false);
                if (positive > 0f && negative > 0f) return (m_Min + m_Max) / 2f;
                float mid = (m_Min + m_Max) / 2f;
                if (positive > 0f) return mid + (m_Max - mid) * positive;
                if (negative > 0f) return mid + (m_Min - mid) * negative;
                return mid;
            }

            public float Magnitude() => InputAction.Magnitude(Last);

            private static float PressPoint(InputControl control) =>
                control is ButtonControl b ? b.pressPointOrDefault : ButtonControl.DefaultPressPoint;

            public bool IsPressed()
            {
                var value = ReadValue();
                return InputAction.Magnitude(value) >= (m_Control != null ? PressPoint(m_Control) : ButtonControl.DefaultPressPoint);
            }

            public InputControl ActiveControl()
            {
                if (m_Control != null) return m_Control;
                InputControl best = null;
                float bestMagnitude = -1f;
                foreach (var (_, control) in Parts)
                {
                    float m = control.EvaluateMagnitude();
                    if (m > bestMagnitude)
                    {
                        best = control;
                        bestMagnitude = m;
                    }
                }

                return best;
            }
        }
    }
}
