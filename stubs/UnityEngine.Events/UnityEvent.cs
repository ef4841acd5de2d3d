// Stand-in for Unity's UnityEngine.Events.UnityEvent (the engine is not rebuilt here): an event
// without arguments; Invoke calls the persistent calls, then the runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            InvokePersistent(null);
            foreach (UnityAction listener in listeners.ToArray())
            {
                listener();
            }
        }
    }
}
