// Stand-in for UnityEngine.SceneManagement: scenes registered by the host, loaded one at a time.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        internal readonly int handle;
        readonly string _name;
        readonly int _buildIndex;

        internal Scene(string name, int buildIndex, int handle)
        {
            _name = name;
            _buildIndex = buildIndex;
            this.handle = handle;
        }

        public string name { get { return _name; } }
        public int buildIndex { get { return _buildIndex; } }
    }

    public static class SceneManager
    {
        // Raised after the new scene is built and its Awake ran.
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // The load happens at the end of the frame (for a host call, of the next frame).
        public static void LoadScene(string sceneName) { Host.RequestLoad(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Host.RequestLoad(sceneName);
            return new AsyncOperation();
        }

        internal static void Raise(Scene scene)
        {
            if (sceneLoaded == null) return;
            foreach (UnityAction<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
            {
                try { handler(scene, LoadSceneMode.Single); }
                catch (System.Exception e) { Debug.LogException(e); }
            }
        }

        internal static void Clear() { sceneLoaded = null; }
    }
}
