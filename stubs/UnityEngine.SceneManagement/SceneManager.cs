// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager (the engine is not rebuilt here):
// loads take effect at the end of the frame, an async load a frame later; the scenes themselves are
// builders that the host registers (Unity's scene files are not part of the repository).
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.RequestScene(sceneBuildIndex, null, mode == LoadSceneMode.Additive, false);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.RequestScene(-1, sceneName, mode == LoadSceneMode.Additive, false);
        }

        public static void LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.RequestScene(sceneBuildIndex, null, mode == LoadSceneMode.Additive, true);
        }

        public static Scene GetActiveScene()
        {
            return Engine.ActiveScene;
        }

        /// <summary>Stand-in only: the host registers the builder of each scene.</summary>
        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            Engine.RegisterScene(buildIndex, name, build);
        }
    }
}
