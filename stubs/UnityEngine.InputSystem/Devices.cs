// Stand-in for Input System devices (Keyboard, Mouse, Touchscreen, Pointer): one of each, state set by the host through InputSystem.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    public enum Key
    {
        None,
        Space,
        Enter,
        Tab,
        Backquote,
        Quote,
        Semicolon,
        Comma,
        Period,
        Slash,
        Backslash,
        LeftBracket,
        RightBracket,
        Minus,
        Equals,
        A,
        B,
        C,
        D,
        E,
        F,
        G,
        H,
        I,
        J,
        K,
        L,
        M,
        N,
        O,
        P,
        Q,
        R,
        S,
        T,
        U,
        V,
        W,
        X,
        Y,
        Z,
        Digit1,
        Digit2,
        Digit3,
        Digit4,
        Digit5,
        Digit6,
        Digit7,
        Digit8,
        Digit9,
        Digit0,
        LeftShift,
        RightShift,
        LeftAlt,
        RightAlt,
        LeftCtrl,
        RightCtrl,
        LeftMeta,
        RightMeta,
        ContextMenu,
        Escape,
        LeftArrow,
        RightArrow,
        UpArrow,
        DownArrow,
        Backspace,
        PageDown,
        PageUp,
        Home,
        End,
        Insert,
        Delete,
        CapsLock,
        NumLock,
        PrintScreen,
        ScrollLock,
        Pause,
        NumpadEnter,
        NumpadDivide,
        NumpadMultiply,
        NumpadPlus,
        NumpadMinus,
        NumpadPeriod,
        NumpadEquals,
        Numpad0,
        Numpad1,
        Numpad2,
        Numpad3,
        Numpad4,
        Numpad5,
        Numpad6,
        Numpad7,
        Numpad8,
        Numpad9,
        F1,
        F2,
        F3,
        F4,
        F5,
        F6,
        F7,
        F8,
        F9,
        F10,
        F11,
        F12
    }

    public abstract class InputDevice : InputControl
    {
        protected InputDevice(string name) : base(name)
        {
        }

        public override object ReadValueAsObject() => null;

        public override float EvaluateMagnitude() => 0f;

        /// <summary>
        /// This is empty and Keyboard does not override it, so Keyboard.MakeCurrent leaves
        /// Keyboard.current unchanged; in the Input System it makes that keyboard current.
        /// </summary>
        public virtual void MakeCurrent()
        {
        }

        // "<Mouse>" matches a Mouse; "<Pointer>" matches a Mouse and a Touchscreen (layouts follow the class chain).
        internal bool MatchesLayout(string layout)
        {
            if (layout == "*") return true;
            for (var t = GetType(); t != null && t != typeof(InputControl); t = t.BaseType)
                if (string.Equals(t.Name, layout, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        internal virtual void ResetDeltas()
        {
        }
    }

    public class Keyboard : InputDevice
    {
        internal static Keyboard s_Current;
        private readonly Dictionary<Key, KeyControl> m_Keys = new Dictionary<Key, KeyControl>();

        internal Keyboard() : base("Keyboard")
        {
            foreach (Key key in Enum.GetValues(typeof(Key)))
                if (key != Key.None)
                    m_Keys[key] = AddChild(new KeyControl(ControlName(key), key));
            anyKey = AddChild(new ButtonControl("anyKey") { Source = () => m_Keys.Values.Any(k => k.isPressed) ? 1f : 0f });
            shiftKey = AddChild(new ButtonControl("shift") { Source = () => Math.Max(this[Key.LeftShift].ReadValue(), this[Key.RightShift].ReadValue()) });
            ctrlKey = AddChild(new ButtonControl("ctrl") { Source = () => Math.Max(this[Key.LeftCtrl].ReadValue(), this[Key.RightCtrl].ReadValue()) });
            altKey = AddChild(new ButtonControl("alt") { Source = () => Math.Max(this[Key.LeftAlt].ReadValue(), this[Key.RightAlt].ReadValue()) });
        }

        public static Keyboard current
        {
            get
            {
                InputSystem.EnsureInitialized();
                return s_Current;
            }
        }

        public KeyControl this[Key key] => m_Keys.TryGetValue(key, out var control) ? control : throw new ArgumentOutOfRangeException(nameof(key));

        public ButtonControl anyKey { get; }
        public ButtonControl shiftKey { get; }
        public ButtonControl ctrlKey { get; }
        public ButtonControl altKey { get; }

        // Key.A -> "a", Key.LeftShift -> "leftShift", Key.Digit1 -> "1", as the Keyboard layout names its keys.
        private static string ControlName(Key key)
        {
            string s = key.ToString();
            if (s.StartsWith("Digit")) return s.Substring(5);
            return char.ToLowerInvariant(s[0]) + s.Substring(1);
        }
    }

    public class Pointer : InputDevice
    {
        internal static Pointer s_Current;

        protected Pointer(string name) : base(name)
        {
            position = AddChild(new Vector2Control("position"));
            delta = AddChild(new Vector2Control("delta"));
            press = AddChild(new ButtonControl("press"));
        }

        // The pointer last used by the host (the Mouse until a touch comes in).
        public static Pointer current
        {
            get
            {
                InputSystem.EnsureInitialized();
                return s_Current;
            }
        }

        public Vector2Control position { get; }
        public Vector2Control delta { get; }
        public ButtonControl press { get; }

        /// <summary>
        /// Sets only Pointer.current, and neither Mouse nor Touchscreen overrides it, so
        /// Mouse.current and Touchscreen.current stay unchanged; in the Input System, MakeCurrent
        /// on those devices also updates their own current property.
        /// </summary>
        public override void MakeCurrent() => s_Current = this;

        internal override void ResetDeltas() => delta.Set(Vector2.zero);
    }

    public class Mouse : Pointer
    {
        internal static Mouse s_CurrentMouse;

        internal Mouse() : base("Mouse")
        {
            leftButton = AddChild(new ButtonControl("leftButton"));
            rightButton = AddChild(new ButtonControl("rightButton"));
            middleButton = AddChild(new ButtonControl("middleButton"));
            scroll = AddChild(new Vector2Control("scroll"));
            press.Source = () => leftButton.ReadValue();
        }

        public static new Mouse current
        {
            get
            {
                InputSystem.EnsureInitialized();
                return s_CurrentMouse;
            }
        }

        public ButtonControl leftButton { get; }
        public ButtonControl rightButton { get; }
        public ButtonControl middleButton { get; }
        public Vector2Control scroll { get; }

        internal override void ResetDeltas()
        {
            base.ResetDeltas();
            scroll.Set(Vector2.zero);
        }
    }

    public class Touchscreen : Pointer
    {
        public const int TouchCount = 10;
        internal static Touchscreen s_CurrentTouchscreen;
        private readonly TouchControl[] m_Touches = new TouchControl[TouchCount];
        private int m_Primary;

        internal Touchscreen() : base("Touchscreen")
        {
            for (int i = 0; i < TouchCount; i++)
                m_Touches[i] = AddChild(new TouchControl("touch" + i));
            position.x.Source = () => m_Touches[m_Primary].position.x.ReadValue();
            position.y.Source = () => m_Touches[m_Primary].position.y.ReadValue();
            press.Source = () => m_Touches[m_Primary].press.ReadValue();
        }

        public static new Touchscreen current
        {
            get
            {
                InputSystem.EnsureInitialized();
                return s_CurrentTouchscreen;
            }
        }

        public ReadOnlyArray<TouchControl> touches => new ReadOnlyArray<TouchControl>(m_Touches);

        // The pointer-level position/press follow the primary touch: the first finger down, until it lifts.
        internal void SetTouch(int index, bool pressed, Vector2 at)
        {
            var touch = m_Touches[index];
            var old = touch.position.ReadValue();
            bool wasPressed = touch.press.isPressed;
            touch.press.State = pressed ? 1f : 0f;
            touch.position.Set(at);
            touch.delta.Set(wasPressed && pressed ? touch.delta.ReadValue() + (at - old) : Vector2.zero);
            if (pressed && !wasPressed && !m_Touches.Where((t, i) => i != index).Any(t => t.press.isPressed))
                m_Primary = index;
            else if (!pressed && index == m_Primary)
            {
                int next = Array.FindIndex(m_Touches, t => t.press.isPressed);
                if (next >= 0) m_Primary = next;
            }

            if (index == m_Primary) delta.Set(touch.delta.ReadValue());
        }

        internal override void ResetDeltas()
        {
            base.ResetDeltas();
            foreach (var touch in m_Touches)
                touch.delta.Set(Vector2.zero);
        }
    }
}
