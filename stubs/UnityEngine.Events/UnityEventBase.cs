// Stand-in for Unity's UnityEngine.Events.UnityEventBase (the engine is not rebuilt here): the
// persistent calls that a scene wires in the inspector, called before the runtime listeners.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        private readonly List<PersistentCall> calls = new List<PersistentCall>();

        /// <summary>Stand-in only: the inspector wiring of a scene (argument null: the event's own).</summary>
        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            calls.Add(new PersistentCall(target, methodName, argument));
        }

        /// <summary>Stand-in only: the persistent calls, so the host can find a control by its handler.</summary>
        public IReadOnlyList<PersistentCall> persistentCalls
        {
            get { return calls.AsReadOnly(); }
        }

        /// <summary>
        /// A Component's method is called by name as SendMessage does; another object's (a
        /// GameObject's SetActive) by its public method. Destroyed targets are skipped.
        /// </summary>
        internal void InvokePersistent(object eventArgument)
        {
            foreach (PersistentCall call in calls.ToArray())
            {
                if (call.target == null)
                {
                    continue;
                }
                object argument = call.argument ?? eventArgument;
                bool called = call.target is Component component
                    ? Engine.CallMethod(component, call.methodName, argument)
                    : CallPublic(call.target, call.methodName, argument);
                if (!called)
                {
                    Debug.LogError("Persistent call " + call.target.GetType().Name + "." + call.methodName + " not found.");
                }
            }
        }

        private static bool CallPublic(Object target, string methodName, object argument)
        {
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                ParameterInfo[] p = m.GetParameters();
                if (m.Name == methodName && p.Length == (argument == null ? 0 : 1) && (p.Length == 0 || p[0].ParameterType.IsInstanceOfType(argument)))
                {
                    try
                    {
                        m.Invoke(target, p.Length == 0 ? null : new object[] { argument });
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException ?? e);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>Stand-in only: one inspector-wired call.</summary>
        public sealed class PersistentCall
        {
            internal PersistentCall(Object target, string methodName, object argument)
            {
                this.target = target;
                this.methodName = methodName;
                this.argument = argument;
            }

            public Object target { get; }

            public string methodName { get; }

            public object argument { get; }
        }
    }
}
