// Stand-in for the engine's UnityEngine.Input: keys and taps pressed by host/ or a test last for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Escape,
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow,
        Space,
        Return,
        G,
        Keypad1,
        Keypad2
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        private static readonly HashSet<int> mouseDown = new HashSet<int>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButtonDown(int button) => mouseDown.Contains(button);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

        /// <summary>Presses and releases a key during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            down.Add(key);
            up.Add(key);
        }

        /// <summary>A tap at a screen position during the next frame.</summary>
        public static void Tap(Vector3 position, int button = 0)
        {
            mousePosition = position;
            mouseDown.Add(button);
        }

        /// <summary>Holds an axis ("Horizontal", "Vertical") at a value until it is set again.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            mouseDown.Clear();
        }
    }
}
