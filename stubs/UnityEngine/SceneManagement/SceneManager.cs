// Stands in for the Unity engine: SceneManager. A load destroys the scene's objects, then builds and
// wakes the scene registered under that name (EngineHost.RegisterScene).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads at the end of this frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            EngineHost.LoadScene(sceneName, 0f);
        }

        /// <summary>
        /// Loads after half a second of frames, as a real load takes a while.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            EngineHost.LoadScene(sceneName, 0.5f);
            return new AsyncOperation();
        }
    }
}
