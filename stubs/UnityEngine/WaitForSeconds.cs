// Stand-in for Unity's UnityEngine.WaitForSeconds (the engine is not rebuilt here): a coroutine
// resumes once that much scaled time has passed.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
