// Stand-in for Unity's UnityEngine.AudioListener (the engine is not rebuilt here): the ears of the
// scene; only the global volume, kept and not heard.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
