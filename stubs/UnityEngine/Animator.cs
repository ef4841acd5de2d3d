// Stand-in for Unity's UnityEngine.Animator (the engine is not rebuilt here): bool and trigger
// parameters, speed, controller and current state; with a placeholder controller holding clip data
// it plays the states' lengths, animation events and transitions each frame.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private RuntimeAnimatorController controller;
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private Dictionary<string, bool> triggers = new Dictionary<string, bool>();
        private string stateName = "";
        private float stateTime;
        private bool justEntered;
        private int entries;

        public float speed { get; set; } = 1f;

        /// <summary>A CRC-32 of the name: the same in every run.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1u) != 0u ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                }
            }
            return unchecked((int)~crc);
        }

        /// <summary>Assigning a different controller enters its first state; parameters stay.</summary>
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set
            {
                if (ReferenceEquals(controller, value))
                {
                    return;
                }
                controller = value;
                RuntimeAnimatorController.State entry = value == null ? null : value.EntryState;
                Enter(entry == null ? "" : entry.name, 0f);
            }
        }

        public void SetTrigger(string name)
        {
            triggers[name] = true;
        }

        public void ResetTrigger(string name)
        {
            triggers.Remove(name);
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }

        // Float and integer parameters drive no transition here, so they are not kept.
        public void SetFloat(string name, float value)
        {
        }

        public void SetFloat(int id, float value)
        {
        }

        public void SetInteger(string name, int value)
        {
        }

        /// <summary>
        /// Sets the current state, also one the controller lacks (then it has no events). Without a
        /// normalizedTime, as in Unity, the state already playing is not restarted.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if (stateName == this.stateName)
                {
                    return;
                }
                normalizedTime = 0f;
            }
            RuntimeAnimatorController.State state = FindState(stateName);
            Enter(stateName, state == null ? 0f : normalizedTime * state.length);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(stateName);
        }

        private RuntimeAnimatorController.State FindState(string name)
        {
            return controller == null ? null : controller.FindState(name);
        }

        private void Enter(string name, float time)
        {
            stateName = name ?? "";
            stateTime = time;
            justEntered = true;
            entries++;
            RuntimeAnimatorController.State state = FindState(stateName);
            if (state != null)
            {
                foreach (KeyValuePair<GameObject, bool> shown in state.shows)
                {
                    shown.Key.SetActive(shown.Value);
                }
            }
        }

        /// <summary>
        /// Advances the state by the scaled frame time and speed, fires the animation events it
        /// passed (those at its start time too when it was just entered), then takes the first
        /// transition that applies.
        /// </summary>
        private void Update()
        {
            if (controller == null)
            {
                return;
            }
            int entry = entries;
            RuntimeAnimatorController.State state = FindState(stateName);
            if (state != null)
            {
                float from = stateTime;
                stateTime += Mathf.Max(0f, Time.deltaTime * speed);
                bool inclusive = justEntered;
                justEntered = false;
                FireEvents(state, from, stateTime, inclusive, entry);
                if (entry != entries || destroyed)
                {
                    return;
                }
            }
            TakeTransition(state);
        }

        /// <summary>A looping state without AtEnd wraps and fires its events again each loop.</summary>
        private void FireEvents(RuntimeAnimatorController.State state, float from, float to, bool inclusive, int entry)
        {
            float length = state.length;
            bool wraps = state.loop && state.atEnd == null && length > 0f;
            int first = wraps ? Mathf.FloorToInt(from / length) : 0;
            int last = wraps ? Mathf.FloorToInt(to / length) : 0;
            for (int cycle = first; cycle <= last; cycle++)
            {
                foreach (RuntimeAnimatorController.AnimationEventData e in state.events)
                {
                    float at = cycle * length + e.time;
                    if ((at > from || (inclusive && at == from)) && at <= to)
                    {
                        gameObject.SendMessage(e.method, e.argument);
                        if (entry != entries || destroyed)
                        {
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>Any-state triggers, then the state's triggers, its bools, and its end.</summary>
        private void TakeTransition(RuntimeAnimatorController.State state)
        {
            foreach (RuntimeAnimatorController.Transition t in controller.anyStateTriggers)
            {
                if (triggers.Remove(t.parameter))
                {
                    Enter(t.next, 0f);
                    return;
                }
            }
            if (state == null)
            {
                return;
            }
            foreach (RuntimeAnimatorController.Transition t in state.triggers)
            {
                if (triggers.Remove(t.parameter))
                {
                    Enter(t.next, 0f);
                    return;
                }
            }
            foreach (RuntimeAnimatorController.Transition t in state.bools)
            {
                if (GetBool(t.parameter) == t.value)
                {
                    Enter(t.next, 0f);
                    return;
                }
            }
            if (state.atEnd != null && stateTime >= state.length)
            {
                Enter(state.atEnd, 0f);
            }
        }
    }
}
