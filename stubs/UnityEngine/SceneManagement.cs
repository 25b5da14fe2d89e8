// Stand-in for the Unity engine's UnityEngine.SceneManagement: scenes are the builders the host registers.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        internal const int DontDestroyHandle = -1, AssetHandle = -2;
        readonly int handle;
        internal Scene(int handle) { this.handle = handle; }
        public string name { get { return EngineHost.SceneName(handle); } }
        public bool isLoaded { get { return EngineHost.SceneLoaded(handle); } }
        public GameObject[] GetRootGameObjects()
        {
            int h = handle;
            return EngineHost.RootObjects().Where(g => g.sceneHandle == h).ToArray();
        }
        public override bool Equals(object o) { return o is Scene s && s.handle == handle; }
        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        internal static void RaiseLoaded(Scene s, LoadSceneMode mode) { sceneLoaded?.Invoke(s, mode); }

        /// <summary>
        /// sceneCount is always 1 here and GetSceneAt ignores its index, unlike Unity, which counts
        /// the loaded scenes.
        /// </summary>
        public static int sceneCount { get { return 1; } }
        public static Scene GetActiveScene() { return EngineHost.ActiveScene; }
        public static Scene GetSceneAt(int index) { return EngineHost.ActiveScene; }

        // As in Unity, the load happens at the end of the frame.
        public static void LoadScene(string sceneName) { EngineHost.RequestLoad(EngineHost.SceneIndex(sceneName), sceneName); }
        public static void LoadScene(int sceneBuildIndex) { EngineHost.RequestLoad(sceneBuildIndex, sceneBuildIndex.ToString()); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return EngineHost.RequestLoadAsync(EngineHost.SceneIndex(sceneName), sceneName); }
    }
}
