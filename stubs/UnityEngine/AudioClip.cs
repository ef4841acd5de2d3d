// Stand-in for Unity's UnityEngine.AudioClip (the engine is not rebuilt here): a sound asset; here a
// blank placeholder with a name and a length that the scenes set.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }

        /// <summary>Seconds; settable here only, for the scenes' placeholders.</summary>
        public float length { get; set; }
    }
}
