// Stand-in for UnityEngine's Screen, Input and KeyCode: the host sets the screen size and each
// frame's input; the engine loop calls Input.ClearFrame() at the end of every frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Input
    {
        private static readonly HashSet<string> keys = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
        private static bool tapped;

        // Where the last tap was, in screen pixels from the bottom left.
        public static Vector3 mousePosition { get; private set; }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key.ToString());
        }

        // Only the first (left) button is ever pressed: a tap.
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && tapped;
        }

        // Host: the key (a KeyCode name, e.g. "Escape") is held during this frame.
        public static void SetKey(string name)
        {
            keys.Add(name);
        }

        // Host: a tap at this screen position during this frame.
        public static void SetTap(Vector3 position)
        {
            mousePosition = position;
            tapped = true;
        }

        // Engine loop: the end of the frame; keys and taps are released.
        public static void ClearFrame()
        {
            keys.Clear();
            tapped = false;
        }
    }
}
