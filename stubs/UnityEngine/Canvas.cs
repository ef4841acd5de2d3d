// Stand-in for Unity's UnityEngine.Canvas (the engine is not rebuilt here): the root of a UI; only
// its enabled switch, from Behaviour.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
    }
}
