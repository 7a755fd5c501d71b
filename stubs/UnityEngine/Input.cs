// Stand-in for the engine's UnityEngine.Input: keys pressed by host/ or a test last for one frame.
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
        /// <summary>
        /// An axis name that is not set up gives 0 here, where Unity throws an ArgumentException;
        /// as nothing in this stub fills axes, every axis always reads 0.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

        /// <summary>Presses and releases a key during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            down.Add(key);
            up.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            mouseDown.Clear();
        }
    }
}
