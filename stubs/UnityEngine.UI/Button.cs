// Stand-in for Unity's UnityEngine.UI.Button (the engine is not rebuilt here): a tappable control
// whose onClick the host invokes when a finger taps it.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }
    }
}
