// Stand-in for the More Effective Coroutines plugin (old free MovementEffects namespace, not available here): IEnumerator<float> coroutines run by a scene object named "Timing".
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MovementEffects
{
    /// <summary>
    /// RunCoroutine takes the first step at once. A coroutine yields the local time at which it
    /// goes on; a time not in the future means the next frame. Local time follows scaled time, so
    /// while Time.timeScale is 0 only next-frame waits come due. CallPeriodically and
    /// CallContinuously call their action at once, then every period or frame until timeframe
    /// has passed, then onDone. The object is not kept across scene loads: a load drops every
    /// running coroutine, and the next call makes a new object.
    /// </summary>
    public class Timing : MonoBehaviour
    {
        // Frame times add up with rounding errors; a time this close counts as reached.
        private const float Tolerance = 0.0001f;

        private static Timing instance;

        private readonly List<Routine> routines = new List<Routine>();
        private float localTime;

        private class Routine
        {
            public IEnumerator<float> Body;
            public float ResumeAt;
            public int Frame;
            public bool Dead;
        }

        private static Timing Instance
        {
            get
            {
                // A destroyed object compares equal to null, so a scene load leads to a new one.
                if (instance == null)
                {
                    instance = new GameObject("Timing").AddComponent<Timing>();
                }
                return instance;
            }
        }

        private static float LocalTime
        {
            get { return instance == null ? 0f : instance.localTime; }
        }

        public static IEnumerator<float> RunCoroutine(IEnumerator<float> coroutine)
        {
            if (coroutine == null)
            {
                return null;
            }
            Timing timing = Instance;
            Routine routine = new Routine { Body = coroutine };
            timing.routines.Add(routine);
            timing.Step(routine);
            return coroutine;
        }

        // Matches the very enumerator that was started; a new one of the same method matches nothing.
        public static bool KillCoroutine(IEnumerator<float> coroutine)
        {
            if (instance == null)
            {
                return false;
            }
            Routine routine = instance.routines.Find(r => ReferenceEquals(r.Body, coroutine));
            if (routine == null)
            {
                return false;
            }
            instance.Drop(routine);
            return true;
        }

        public static float WaitForSeconds(float seconds)
        {
            return LocalTime + seconds;
        }

        public static IEnumerator<float> CallDelayed(float delay, Action action)
        {
            return RunCoroutine(Delayed(delay, action));
        }

        public static IEnumerator<float> CallPeriodically(float timeframe, float period, Action action, Action onDone = null)
        {
            return RunCoroutine(Repeated(timeframe, period, action, onDone));
        }

        public static IEnumerator<float> CallContinuously(float timeframe, Action action, Action onDone = null)
        {
            return RunCoroutine(Repeated(timeframe, 0f, action, onDone));
        }

        private static IEnumerator<float> Delayed(float delay, Action action)
        {
            yield return WaitForSeconds(delay);
            action?.Invoke();
        }

        private static IEnumerator<float> Repeated(float timeframe, float period, Action action, Action onDone)
        {
            float end = LocalTime + timeframe;
            while (LocalTime + Tolerance < end)
            {
                action?.Invoke();
                yield return WaitForSeconds(period);
            }
            onDone?.Invoke();
        }

        private void Update()
        {
            localTime += Time.deltaTime;
            // A coroutine that already stepped in this frame (started by an earlier Update or by
            // this loop) waits for a later one.
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.Dead && routine.Frame != Time.frameCount && routine.ResumeAt <= localTime + Tolerance)
                {
                    Step(routine);
                }
            }
        }

        private void Step(Routine routine)
        {
            routine.Frame = Time.frameCount;
            try
            {
                if (routine.Body.MoveNext())
                {
                    routine.ResumeAt = routine.Body.Current;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            Drop(routine);
        }

        private void Drop(Routine routine)
        {
            routine.Dead = true;
            routines.Remove(routine);
        }
    }
}
