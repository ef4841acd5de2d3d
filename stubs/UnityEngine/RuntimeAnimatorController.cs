// Stand-in for Unity's UnityEngine.RuntimeAnimatorController (the engine is not rebuilt here): an
// animator controller asset; here a blank placeholder with a name, to which a scene may add the data
// of the clips a job needs (states, their lengths, animation events, objects they switch on or off,
// and transitions).
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        private readonly List<State> states = new List<State>();
        internal readonly List<Transition> anyStateTriggers = new List<Transition>();

        public RuntimeAnimatorController()
        {
        }

        public RuntimeAnimatorController(string name)
        {
            this.name = name;
        }

        /// <summary>Stand-in only: a state of the given length; the first added is the entry state.</summary>
        public State AddState(string name, float length, bool loop = false)
        {
            State state = new State(name, length, loop);
            states.Add(state);
            return state;
        }

        /// <summary>Stand-in only: from any state to next when the trigger is set (consumes it).</summary>
        public void AnyStateOnTrigger(string trigger, string next)
        {
            anyStateTriggers.Add(new Transition(trigger, true, next));
        }

        internal State EntryState
        {
            get { return states.Count > 0 ? states[0] : null; }
        }

        internal State FindState(string name)
        {
            return states.Find(s => s.name == name);
        }

        /// <summary>Stand-in only: a state with its clip's length, events and transitions.</summary>
        public sealed class State
        {
            internal readonly string name;
            internal readonly float length;
            internal readonly bool loop;
            internal readonly List<AnimationEventData> events = new List<AnimationEventData>();
            internal readonly List<Transition> triggers = new List<Transition>();
            internal readonly List<Transition> bools = new List<Transition>();
            internal string atEnd;
            internal readonly List<KeyValuePair<GameObject, bool>> shows = new List<KeyValuePair<GameObject, bool>>();

            internal State(string name, float length, bool loop)
            {
                this.name = name;
                this.length = length;
                this.loop = loop;
            }

            /// <summary>An animation event: at that time into the state, the method is called on the
            /// animator's GameObject like SendMessage.</summary>
            public State Event(float time, string method, object argument = null)
            {
                int i = events.FindLastIndex(e => e.time <= time) + 1;
                events.Insert(i, new AnimationEventData(time, method, argument));
                return this;
            }

            public State OnTrigger(string trigger, string next)
            {
                triggers.Add(new Transition(trigger, true, next));
                return this;
            }

            public State OnBool(string parameter, bool value, string next)
            {
                bools.Add(new Transition(parameter, value, next));
                return this;
            }

            public State AtEnd(string next)
            {
                atEnd = next;
                return this;
            }

            /// <summary>A clip that switches an object on or off, as it enters the state.</summary>
            public State Shows(GameObject target, bool active)
            {
                shows.Add(new KeyValuePair<GameObject, bool>(target, active));
                return this;
            }
        }

        internal sealed class AnimationEventData
        {
            public readonly float time;
            public readonly string method;
            public readonly object argument;

            public AnimationEventData(float time, string method, object argument)
            {
                this.time = time;
                this.method = method;
                this.argument = argument;
            }
        }

        internal sealed class Transition
        {
            public readonly string parameter;
            public readonly bool value;
            public readonly string next;

            public Transition(string parameter, bool value, string next)
            {
                this.parameter = parameter;
                this.value = value;
                this.next = next;
            }
        }
    }
}
