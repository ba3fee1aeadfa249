// Stand-in for UnityEngine.InputSystem.InputSystem: the devices and the host's calls that set their state, applied each frame.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.Utilities;

// Host calls (PressKey, MovePointer, PressTouch, ...) queue state changes; each frame (FrameLoop.Input) they are applied in
// order and the enabled actions react with started/performed/canceled, as the Input System's update does.
namespace UnityEngine.InputSystem
{
    public static class InputSystem
    {
        private static readonly InputDevice[] s_Devices;
        private static readonly Queue<(Action apply, InputDevice device)> s_Queue = new Queue<(Action, InputDevice)>();
        internal static readonly List<InputAction> EnabledActions = new List<InputAction>();

        static InputSystem()
        {
            Keyboard.s_Current = new Keyboard();
            Mouse.s_CurrentMouse = new Mouse();
            Touchscreen.s_CurrentTouchscreen = new Touchscreen();
            Pointer.s_Current = Mouse.s_CurrentMouse;
            s_Devices = new InputDevice[] { Keyboard.s_Current, Mouse.s_CurrentMouse, Touchscreen.s_CurrentTouchscreen };
            FrameLoop.Input += Update;
        }

        // Touching the class runs the static constructor: devices made, the frame hook in place.
        internal static void EnsureInitialized()
        {
        }

        public static ReadOnlyArray<InputDevice> devices => new ReadOnlyArray<InputDevice>(s_Devices);

        public static void QueueValue(AxisControl control, float value)
        {
            if (control.IsSynthetic) throw new ArgumentException($"{control} is made from other controls; set those instead");
            Queue(() => control.State = value, control.device);
        }

        public static void QueueValue(Vector2Control control, Vector2 value)
        {
            if (control.IsSynthetic) throw new ArgumentException($"{control} is made from other controls; set those instead");
            Queue(() => control.Set(value), control.device);
        }

        public static void Press(ButtonControl button) => QueueValue(button, 1f);

        public static void Release(ButtonControl button) => QueueValue(button, 0f);

        public static void PressKey(Key key) => Press(Keyboard.current[key]);

        public static void ReleaseKey(Key key) => Release(Keyboard.current[key]);

        // The mouse moves to a screen position (its delta adds up until the next update).
        public static void MovePointer(Vector2 position)
        {
            var mouse = Mouse.current;
            Queue(() =>
            {
                var old = mouse.position.ReadValue();
                mouse.position.Set(position);
                mouse.delta.Set(mouse.delta.ReadValue() + (position - old));
            }, mouse);
        }

        public static void Scroll(Vector2 delta)
        {
            var mouse = Mouse.current;
            Queue(() => mouse.scroll.Set(delta), mouse);
        }

        public static void PressTouch(int touchIndex, Vector2 position) => SetTouch(touchIndex, true, position);

        public static void MoveTouch(int touchIndex, Vector2 position) => SetTouch(touchIndex, true, position);

        public static void ReleaseTouch(int touchIndex)
        {
            var screen = Touchscreen.current;
            Queue(() => screen.SetTouch(touchIndex, false, screen.touches[touchIndex].position.ReadValue()), screen);
        }

        private static void SetTouch(int touchIndex, bool pressed, Vector2 position)
        {
            if (touchIndex < 0 || touchIndex >= Touchscreen.TouchCount) throw new ArgumentOutOfRangeException(nameof(touchIndex));
            var screen = Touchscreen.current;
            Queue(() => screen.SetTouch(touchIndex, pressed, position), screen);
        }

        private static void Queue(Action apply, InputDevice device) => s_Queue.Enqueue((apply, device));

        // One input update: deltas of the last update go back to zero, then each queued change is applied and the
        // enabled actions are evaluated after it. Runs at FrameLoop.Input; the host may also call it directly.
        public static void Update()
        {
            foreach (var device in s_Devices)
                device.ResetDeltas();
            EvaluateActions();
            while (s_Queue.Count > 0)
            {
                var (apply, device) = s_Queue.Dequeue();
                apply();
                device?.MakeCurrent();
                EvaluateActions();
            }
        }

        // All actions see the new state before any callback runs, so a callback reading another action gets its new value.
        private static void EvaluateActions()
        {
            var notes = new List<InputAction.CallbackContext>();
            foreach (var action in EnabledActions.ToArray())
                action.Evaluate(notes);
            foreach (var note in notes)
                if (note.action.enabled)
                    note.action.Fire(note);
        }
    }
}
