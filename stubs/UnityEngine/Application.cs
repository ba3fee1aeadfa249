// Stand-in for UnityEngine.Application: the save folder comes from GAME_DATA_PATH or a folder in the user's home.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsPlayer,
        WindowsEditor,
        LinuxPlayer,
        LinuxEditor,
        OSXPlayer,
        Android,
        IPhonePlayer,
        WebGLPlayer
    }

    public enum SystemLanguage
    {
        Chinese,
        ChineseSimplified,
        ChineseTraditional,
        English,
        Unknown
    }

    public static class Application
    {
        public static bool isPlaying = true;
        public static bool isEditor = false;
        public static bool isMobilePlatform = false;
        public static bool isFocused = true;
        public static bool runInBackground = true;
        private static int _targetFrameRate = -1;
        // The frame loop keeps its fixed step, so the stand-in reports the rate the game asks for.
        public static int targetFrameRate
        {
            get => _targetFrameRate;
            set => Debug.Log("Application.targetFrameRate = " + (_targetFrameRate = value));
        }
        public static string version = "1.0";
        public static string productName = "Welvavel";
        public static string companyName = "GARMERO";
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage = SystemLanguage.ChineseSimplified;
        public static event Action quitting;
        public static event Action<bool> focusChanged;
        public static bool QuitRequested { get; private set; }

        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".welvavel");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Data");
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static string temporaryCachePath => Path.GetTempPath();

        /// <summary>
        /// Quit only sets QuitRequested, and the process keeps running; in a Unity player,
        /// Application.Quit closes the application.
        /// </summary>
        public static void Quit()
        {
            QuitRequested = true;
        }

        /// <summary>
        /// The exit code is dropped here, unlike Unity, which hands it to the process on exit.
        /// </summary>
        public static void Quit(int exitCode) => Quit();

        /// <summary>
        /// OpenURL only logs the address, unlike Unity, which opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        public static void RaiseQuitting() => quitting?.Invoke();
        internal static void RaiseFocus(bool focus) => focusChanged?.Invoke(focus);
    }
}
