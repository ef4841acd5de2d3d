// Stand-in for Unity's UnityEngine.AudioSource (the engine is not rebuilt here): clip, volume, pitch
// and whether it plays; nothing is heard. A non-looping clip longer than 0 ends by itself once its
// length has passed in unscaled time; a 0-length placeholder clip plays until Stop.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private float sourceVolume = 1f;
        private bool playing;
        private float startTime;

        public AudioClip clip { get; set; }

        public float pitch { get; set; } = 1f;

        public bool loop { get; set; }

        public float volume
        {
            get { return sourceVolume; }
            set { sourceVolume = Mathf.Clamp01(value); }
        }

        /// <summary>True from Play (or PlayDelayed, during its delay too) until Stop or the clip's end.</summary>
        public bool isPlaying
        {
            get
            {
                if (playing && !loop && clip != null && clip.length > 0f && Time.unscaledTime >= startTime + clip.length)
                {
                    playing = false;
                }
                return playing;
            }
        }

        public void Play()
        {
            Begin(0f);
        }

        public void PlayDelayed(float delay)
        {
            Begin(delay);
        }

        public void Stop()
        {
            playing = false;
        }

        private void Begin(float delay)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            playing = clip != null;
            startTime = Time.unscaledTime + Mathf.Max(0f, delay);
        }

        private void OnDisable()
        {
            playing = false;
        }
    }
}
