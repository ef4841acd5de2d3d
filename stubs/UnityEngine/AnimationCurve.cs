// Stand-in for Unity's UnityEngine.AnimationCurve (the engine is not rebuilt here): linear between keys, clamped at the ends.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Interpolates in a straight line between keys sorted by time and ignores tangents, where
    /// Unity blends with each key's tangents; before the first key or after the last it holds that
    /// key's value. Keys (0,0) and (2,10) give 5 at time 1.
    /// </summary>
    [Serializable]
    public class AnimationCurve
    {
        private Keyframe[] sortedKeys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public Keyframe[] keys
        {
            get { return (Keyframe[])sortedKeys.Clone(); }
            set
            {
                sortedKeys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                Array.Sort(sortedKeys, (a, b) => a.time.CompareTo(b.time));
            }
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }

        // An empty curve gives 0.
        public float Evaluate(float time)
        {
            if (sortedKeys.Length == 0)
            {
                return 0f;
            }
            if (time <= sortedKeys[0].time)
            {
                return sortedKeys[0].value;
            }
            for (int i = 1; i < sortedKeys.Length; i++)
            {
                Keyframe next = sortedKeys[i];
                if (time <= next.time)
                {
                    Keyframe previous = sortedKeys[i - 1];
                    float span = next.time - previous.time;
                    if (span <= 0f)
                    {
                        return next.value;
                    }
                    return previous.value + (next.value - previous.value) * ((time - previous.time) / span);
                }
            }
            return sortedKeys[sortedKeys.Length - 1].value;
        }
    }
}
