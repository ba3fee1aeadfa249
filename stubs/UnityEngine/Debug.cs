// Stand-in for UnityEngine.Debug: each log is one line on standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild = true;

        public static void Log(object message) => Write("", message);
        /// <summary>
        /// The context argument is ignored here. Unity uses it to highlight that object in the
        /// editor when the message is selected.
        /// </summary>
        public static void Log(object message, Object context) => Write("", message);
        public static void LogWarning(object message) => Write("[warning] ", message);
        public static void LogWarning(object message, Object context) => Write("[warning] ", message);
        public static void LogError(object message) => Write("[error] ", message);
        public static void LogError(object message, Object context) => Write("[error] ", message);
        public static void LogException(Exception exception) => Write("[exception] ", exception);
        public static void LogException(Exception exception, Object context) => Write("[exception] ", exception);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => Write("[warning] ", string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => Write("[error] ", string.Format(format, args));

        public static void Assert(bool condition)
        {
            if (!condition) Write("[assert] ", "Assertion failed");
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition) Write("[assert] ", message);
        }

        // Editor drawing: there is no scene view here.
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }
        /// <summary>
        /// This does nothing here, while in Unity it pauses the editor.
        /// </summary>
        public static void Break() { }

        private static void Write(string mark, object message)
        {
            Console.Out.WriteLine(mark + (message == null ? "Null" : message.ToString()));
        }
    }
}
