// Stand-in for UnityEngine.SceneManagement (Unity engine, not available here): scenes by build index, loaded
// at the start of the next frame; scene content is not written (the game's code builds what it needs).
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name => "Scene" + buildIndex;
    }

    public static class SceneManager
    {
        static int? pending;
        static LoadSceneMode pendingMode;
        static Scene active = new Scene { buildIndex = 0 };

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            pending = sceneBuildIndex;
            pendingMode = mode;
        }

        // At the start of a frame: a Single load destroys every object not kept by DontDestroyOnLoad, then
        // sceneLoaded fires.
        internal static void CarryOutPending()
        {
            if (pending == null) return;
            var scene = new Scene { buildIndex = pending.Value };
            var mode = pendingMode;
            pending = null;
            if (mode == LoadSceneMode.Single) { Engine.DestroySceneObjects(); active = scene; }
            var handlers = sceneLoaded;
            if (handlers == null) return;
            foreach (Action<Scene, LoadSceneMode> h in handlers.GetInvocationList())
            {
                try { h(scene, mode); }
                catch (Exception ex) { Debug.LogException(ex); }
            }
        }
        internal static void Reset() { pending = null; sceneLoaded = null; active = new Scene { buildIndex = 0 }; }
    }
}
