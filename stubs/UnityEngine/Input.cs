// Stand-in for the legacy UnityEngine.Input: keys, mouse buttons, pointer and touches as state the host sets
// (SetKey, SetMouseButton, mousePosition, SetTouches); Down/Up hold for the frame in which the change is seen.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        private sealed class Button
        {
            public bool Held;
            public int DownFrame = -1;
            public int UpFrame = -1;
        }

        private static readonly Dictionary<KeyCode, Button> _buttons = new Dictionary<KeyCode, Button>();
        private static Touch[] _touches = Array.Empty<Touch>();
        private static bool _inFrame;

        public static Vector3 mousePosition { get; set; }
        public static bool mousePresent { get; set; } = true;
        public static bool touchSupported { get; set; }
        public static bool multiTouchEnabled { get; set; } = true;

#pragma warning disable CA2255 // the stand-in hooks itself into the frame loop when the assembly loads
        [ModuleInitializer]
#pragma warning restore CA2255
        internal static void Hook()
        {
            FrameLoop.Input += () => _inFrame = true;
            FrameLoop.LateUpdate += () => _inFrame = false;
        }

        // A change made between frames shows in the next frame; one made while a frame runs shows in that frame.
        private static int VisibleFrame => _inFrame ? Time.frameCount : Time.frameCount + 1;

        public static void SetKey(KeyCode key, bool down)
        {
            if (!_buttons.TryGetValue(key, out var b)) _buttons[key] = b = new Button();
            if (b.Held == down) return;
            b.Held = down;
            if (down) b.DownFrame = VisibleFrame;
            else b.UpFrame = VisibleFrame;
        }

        public static void SetMouseButton(int button, bool down) => SetKey(KeyCode.Mouse0 + button, down);

        /// <summary>
        /// Touches stay exactly as given until the next call. Unlike Unity, nothing changes their
        /// phase, position or count from frame to frame, so a Began touch still reads as Began in
        /// every later frame until the host replaces it. A null argument clears them.
        /// </summary>
        public static void SetTouches(params Touch[] touches) => _touches = touches ?? Array.Empty<Touch>();

        public static bool GetKey(KeyCode key) => _buttons.TryGetValue(key, out var b) && (b.Held || b.DownFrame == Time.frameCount);

        public static bool GetKeyDown(KeyCode key) => _buttons.TryGetValue(key, out var b) && b.DownFrame == Time.frameCount;

        public static bool GetKeyUp(KeyCode key) => _buttons.TryGetValue(key, out var b) && b.UpFrame == Time.frameCount;

        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);

        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        public static bool anyKey
        {
            get
            {
                foreach (var key in _buttons.Keys)
                    if (GetKey(key)) return true;
                return false;
            }
        }

        public static bool anyKeyDown
        {
            get
            {
                foreach (var key in _buttons.Keys)
                    if (GetKeyDown(key)) return true;
                return false;
            }
        }

        public static int touchCount => _touches.Length;

        public static Touch[] touches => (Touch[])_touches.Clone();

        public static Touch GetTouch(int index) => _touches[index];
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Quote = 39,
        Comma = 44,
        Minus = 45,
        Period = 46,
        Slash = 47,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
        Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        Semicolon = 59,
        Equals = 61,
        LeftBracket = 91,
        Backslash = 92,
        RightBracket = 93,
        BackQuote = 96,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127,
        Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260,
        Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
        KeypadEnter = 271,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329
    }
}
