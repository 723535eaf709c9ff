// Stand-in for Unity's Input: buttons, keys and axes held by the host for the current frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static HashSet<string> held = new HashSet<string>();

        static HashSet<string> heldBefore = new HashSet<string>();

        static Dictionary<string, float> axes = new Dictionary<string, float>();

        // Stub-only: what is held from the next frame on, until the host sets it again.
        public static void Hold(IEnumerable<string> buttons, IDictionary<string, float> axisValues)
        {
            held = new HashSet<string>(buttons);
            axes = new Dictionary<string, float>(axisValues);
        }

        internal static void Advance()
        {
            heldBefore = held;
        }

        public static bool GetButton(string buttonName)
        {
            return held.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return held.Contains(buttonName) && !heldBefore.Contains(buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return !held.Contains(buttonName) && heldBefore.Contains(buttonName);
        }

        public static float GetAxisRaw(string axisName)
        {
            axes.TryGetValue(axisName, out float value);
            return value;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return GetButtonDown(key.ToString());
        }
    }
}
