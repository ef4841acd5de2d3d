// Stand-in for Unity's UnityEngine.KeyCode (the engine is not rebuilt here): the keys the game reads, with Unity's values.
namespace UnityEngine
{
    public enum KeyCode
    {
        Pause = 19,
        Escape = 27,
        Space = 32,
        RightArrow = 275,
        LeftArrow = 276
    }
}
