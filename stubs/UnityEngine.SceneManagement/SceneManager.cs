// Stand-in for UnityEngine.SceneManagement: a load (next frame) destroys the old scene's objects; scenes bring no objects of their own.
using System;
using System.Collections.Generic;

// A level's content comes from its load orders, so a load does what Unity does around it: at the next frame the old
// scene's objects (not kept by DontDestroyOnLoad) are destroyed, the new scene is active and the operation completes.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal Scene(string name, int handle)
        {
            this.name = name;
            this.handle = handle;
        }

        public string name { get; }
        public int handle { get; }
        public bool isLoaded => handle != 0;

        public bool IsValid() => handle != 0;

        public override string ToString() => name;
    }

    public static class SceneManager
    {
        private static readonly List<(string name, LoadSceneMode mode, AsyncOperation operation, int frame)> s_Pending =
            new List<(string, LoadSceneMode, AsyncOperation, int)>();

        private static Scene s_Active = new Scene("Start", 1);
        private static int s_NextHandle = 2;

        static SceneManager()
        {
            FrameLoop.Input += ProcessPending;
        }

        public static Scene GetActiveScene() => s_Active;

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode) => Request(sceneName, mode);

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Request(sceneName, mode);

        private static AsyncOperation Request(string sceneName, LoadSceneMode mode)
        {
            var operation = new AsyncOperation();
            s_Pending.Add((sceneName, mode, operation, Time.frameCount));
            return operation;
        }

        // Start of each frame: loads asked for in an earlier frame take place (an async one waits while allowSceneActivation is off).
        private static void ProcessPending()
        {
            foreach (var pending in s_Pending.ToArray())
            {
                var (sceneName, mode, operation, frame) = pending;
                if (frame >= Time.frameCount) continue;
                if (!operation.allowSceneActivation)
                {
                    operation.progress = 0.9f;
                    continue;
                }

                s_Pending.Remove(pending);
                Debug.Log($"[SceneManager] load scene {sceneName} ({mode})");
                if (mode == LoadSceneMode.Single)
                {
                    GameObject.DestroySceneObjects();
                    s_Active = new Scene(sceneName, s_NextHandle++);
                    Time.LevelLoadTime = Time.time;
                }

                operation.Complete();
            }
        }
    }
}
