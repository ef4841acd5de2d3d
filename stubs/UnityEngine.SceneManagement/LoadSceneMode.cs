// Stand-in for Unity's UnityEngine.SceneManagement.LoadSceneMode (the engine is not rebuilt here).
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }
}
