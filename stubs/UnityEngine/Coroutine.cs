// Stand-in for Unity's UnityEngine.Coroutine (the engine is not rebuilt here): a handle to a running
// coroutine, as StartCoroutine returns it.
namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal bool finished;
    }
}
