// Stand-in for Unity's UnityEngine.SceneManagement.Scene (the engine is not rebuilt here): a loaded
// scene's name and build index.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }

        public int buildIndex { get; }
    }
}
