// Stand-in for Unity's UnityEngine.Audio.AudioMixer (the engine is not rebuilt here): a mixer asset;
// here a blank placeholder with a name. Nothing is heard, so the floats it is given go nowhere.
namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public AudioMixer()
        {
        }

        public bool SetFloat(string name, float value)
        {
            return true;
        }
    }
}
