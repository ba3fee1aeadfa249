// Stand-in for the Unity player loop: one thread, one frame at a time, driven by the host (start/).
using System;

namespace UnityEngine
{
    public static class FrameLoop
    {
        public static event Action Input;
        public static event Action FixedUpdate;
        public static event Action Update;
        public static event Action AfterUpdate;
        public static event Action LateUpdate;

        public const float FrameTime = 1f / 60f;

        public static void Step()
        {
            if (Application.QuitRequested) return; // the player runs no frame after Application.Quit
            Time.BeginFrame(FrameTime);
            Input?.Invoke();
            MonoBehaviour.RunStarts();
            Time.InFixedStep = true;
            MonoBehaviour.RunAll("FixedUpdate");
            FixedUpdate?.Invoke();
            Time.InFixedStep = false;
            MonoBehaviour.RunStarts();
            MonoBehaviour.RunAll("Update");
            Update?.Invoke();
            MonoBehaviour.RunCoroutines();
            AfterUpdate?.Invoke();
            MonoBehaviour.RunAll("LateUpdate");
            LateUpdate?.Invoke();
            Object.FlushDestroyed();
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames && !Application.QuitRequested; i++)
                Step();
        }
    }
}
