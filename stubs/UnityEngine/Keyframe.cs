// Stand-in for Unity's UnityEngine.Keyframe (the engine is not rebuilt here): a time and a value, no tangents.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }
}
