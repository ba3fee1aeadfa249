// Stand-in for Input System controls (InputControl, AxisControl, ButtonControl, KeyControl, Vector2Control, TouchControl).
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public abstract class InputControl
    {
        private readonly List<InputControl> m_Children = new List<InputControl>();

        protected InputControl(string name)
        {
            this.name = name;
        }

        public string name { get; }
        public InputControl parent { get; private set; }

        public InputDevice device
        {
            get
            {
                for (var c = this; c != null; c = c.parent)
                    if (c is InputDevice d)
                        return d;
                return null;
            }
        }

        public string path => parent == null ? "/" + name : parent.path + "/" + name;

        public ReadOnlyArray<InputControl> children => new ReadOnlyArray<InputControl>(m_Children.ToArray());

        public abstract object ReadValueAsObject();

        public abstract float EvaluateMagnitude();

        protected T AddChild<T>(T child) where T : InputControl
        {
            child.parent = this;
            m_Children.Add(child);
            return child;
        }

        // "position/x" style path below this control; names compare without case, as Input System paths do.
        public InputControl TryGetChildControl(string path)
        {
            InputControl current = this;
            // Each part must be a literal child name, so wildcards and "<Layout>" or "{usage}"
            // parts find nothing in this stub, though Input System paths accept them.
            foreach (var part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                InputControl next = null;
                foreach (var child in current.m_Children)
                    if (string.Equals(child.name, part, StringComparison.OrdinalIgnoreCase))
                    {
                        next = child;
                        break;
                    }

                if (next == null) return null;
                current = next;
            }

            return current;
        }

        public InputControl this[string path] => TryGetChildControl(path) ?? throw new KeyNotFoundException($"Cannot find control '{path}' under '{this.path}'");

        public override string ToString() => $"{GetType().Name}:{path}";
    }

    public abstract class InputControl<TValue> : InputControl where TValue : struct
    {
        protected InputControl(string name) : base(name)
        {
        }

        public abstract TValue ReadValue();

        public override object ReadValueAsObject() => ReadValue();
    }
}

namespace UnityEngine.InputSystem.Controls
{
    public class AxisControl : InputControl<float>
    {
        internal float State;

        // Synthetic controls (Keyboard shift, Mouse press, Touchscreen position) read other controls instead of own state.
        internal Func<float> Source;

        public AxisControl(string name) : base(name)
        {
        }

        internal bool IsSynthetic => Source != null;

        public override float ReadValue() => Source != null ? Source() : State;

        public override float EvaluateMagnitude() => Mathf.Abs(ReadValue());
    }

    public class ButtonControl : AxisControl
    {
        public const float DefaultPressPoint = 0.5f;

        public float pressPoint = -1f;

        public ButtonControl(string name) : base(name)
        {
        }

        /// <summary>
        /// Falls back to a fixed 0.5 in this stub; the Input System falls back to
        /// InputSystem.settings.defaultButtonPressPoint instead.
        /// </summary>
        public float pressPointOrDefault => pressPoint > 0f ? pressPoint : DefaultPressPoint;

        public bool isPressed => ReadValue() >= pressPointOrDefault;
    }

    public class KeyControl : ButtonControl
    {
        public KeyControl(string name, Key key) : base(name)
        {
            keyCode = key;
        }

        public Key keyCode { get; }
    }

    public class Vector2Control : InputControl<Vector2>
    {
        public Vector2Control(string name) : base(name)
        {
            x = AddChild(new AxisControl("x"));
            y = AddChild(new AxisControl("y"));
        }

        public AxisControl x { get; }
        public AxisControl y { get; }

        internal bool IsSynthetic => x.IsSynthetic;

        public override Vector2 ReadValue() => new Vector2(x.ReadValue(), y.ReadValue());

        public override float EvaluateMagnitude() => ReadValue().magnitude;

        internal void Set(Vector2 value)
        {
            x.State = value.x;
            y.State = value.y;
        }
    }

    public class TouchControl : InputControl
    {
        public TouchControl(string name) : base(name)
        {
            press = AddChild(new ButtonControl("press"));
            position = AddChild(new Vector2Control("position"));
            delta = AddChild(new Vector2Control("delta"));
        }

        public ButtonControl press { get; }
        public Vector2Control position { get; }
        public Vector2Control delta { get; }

        /// <summary>
        /// Gives the position as a Vector2 in this stub; in the Input System a TouchControl's value
        /// is a TouchState struct.
        /// </summary>
        public override object ReadValueAsObject() => position.ReadValue();

        public override float EvaluateMagnitude() => press.EvaluateMagnitude();
    }
}
