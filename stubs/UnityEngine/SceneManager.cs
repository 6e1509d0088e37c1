// Stand-in for Unity's SceneManager, Scene, LoadSceneMode and AsyncOperation: scenes are the host's registered builders.
namespace UnityEngine
{
    /// <summary>
    /// The LoadSceneMode overloads ignore their mode, and LoadSceneMode has no members, so every
    /// load here replaces the scene, unlike Unity's Additive mode.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex, frames;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { }

    public struct Scene
    {
        internal Scene(string name, int buildIndex, bool isLoaded)
        {
            this.name = name;
            this.buildIndex = buildIndex;
            this.isLoaded = isLoaded;
        }

        public string name { get; }
        public int buildIndex { get; }
        public bool isLoaded { get; }
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings { get { return EngineHost.SceneCount; } }

        public static Scene GetActiveScene() { return EngineHost.activeScene; }

        public static Scene GetSceneByName(string name)
        {
            Scene s = EngineHost.activeScene;
            return s.isLoaded && s.name == name ? s : new Scene(null, -1, false);
        }

        public static void LoadScene(int sceneBuildIndex) { EngineHost.LoadScene(sceneBuildIndex); }
        public static void LoadScene(string sceneName)
        {
            int i = EngineHost.SceneIndex(sceneName);
            if (i >= 0) EngineHost.LoadScene(i);
        }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(sceneBuildIndex); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return EngineHost.LoadSceneAsync(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            int i = EngineHost.SceneIndex(sceneName);
            return i < 0 ? null : EngineHost.LoadSceneAsync(i);
        }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return LoadSceneAsync(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return LoadSceneAsync(sceneName); }
    }
}
