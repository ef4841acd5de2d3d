// Stand-in for Unity's UnityEngine.Audio.AudioMixer (the engine is not rebuilt here): a mixer asset;
// here a blank placeholder with a name that keeps its exposed float parameters.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public AudioMixer()
        {
        }

        public bool SetFloat(string name, float value)
        {
            floats[name] = value;
            return true;
        }

        /// <summary>Whether the parameter was set; value is 0 otherwise.</summary>
        public bool GetFloat(string name, out float value)
        {
            return floats.TryGetValue(name, out value);
        }
    }
}
