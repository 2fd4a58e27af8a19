// Stand-in for Unity's scene manager: a load takes effect at the next frame, clears the scene and
// raises sceneLoaded, so the host builds the new scene's objects.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The build's scene names in order, given by the host.</summary>
        public static string[] scenesInBuild = new string[0];
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        static Scene activeScene;
        static string pending;

        public static Scene GetActiveScene() => activeScene;
        public static void LoadScene(string sceneName) => pending = sceneName;
        public static void LoadScene(int sceneBuildIndex) => pending = scenesInBuild[sceneBuildIndex];

        internal static void LoadPending()
        {
            if (pending == null)
                return;
            Engine.Clear();
            activeScene = new Scene { name = pending, buildIndex = Array.IndexOf(scenesInBuild, pending) };
            pending = null;
            sceneLoaded?.Invoke(activeScene, LoadSceneMode.Single);
        }
    }
}
