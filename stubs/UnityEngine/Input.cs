// Stand-in for Unity's UnityEngine.Input (the engine is not rebuilt here): keys and the mouse
// position, set by the host. A key pressed or released counts as down or up for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        private static readonly List<KeyValuePair<KeyCode, bool>> pending = new List<KeyValuePair<KeyCode, bool>>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        /// <summary>The host presses or releases a key; the next frame sees it.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            pending.Add(new KeyValuePair<KeyCode, bool>(key, pressed));
        }

        internal static void NextFrame()
        {
            down.Clear();
            up.Clear();
            foreach (KeyValuePair<KeyCode, bool> change in pending)
            {
                if (change.Value && held.Add(change.Key))
                {
                    down.Add(change.Key);
                }
                else if (!change.Value && held.Remove(change.Key))
                {
                    up.Add(change.Key);
                }
            }
            pending.Clear();
        }

        internal static void Clear()
        {
            held.Clear();
            down.Clear();
            up.Clear();
            pending.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
