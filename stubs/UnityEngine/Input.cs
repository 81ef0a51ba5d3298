// Stand-in for Unity's engine (Input): not Unity's code, written from the game's calls.
// Keys, mouse, touches and the virtual axes and buttons are all set by the host (Engine).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only these keys exist here, and their values differ from Unity's KeyCode, where Space is 32.
    /// </summary>
    public enum KeyCode { None, Space, Return, Escape, A, D, S, W, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0, Mouse1 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), downNow = new HashSet<KeyCode>(), upNow = new HashSet<KeyCode>();
        static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttons = new HashSet<string>(), buttonsDown = new HashSet<string>(), buttonsUp = new HashSet<string>();
        internal static Vector3 mousePositionValue;
        internal static Touch[] touchesValue = new Touch[0];

        internal static void Reset()
        {
            held.Clear(); downNow.Clear(); upNow.Clear(); axes.Clear(); buttons.Clear(); buttonsDown.Clear(); buttonsUp.Clear();
            for (int i = 0; i < 3; i++) mouseHeld[i] = mouseDown[i] = mouseUp[i] = false;
            mousePositionValue = Vector3.zero; touchesValue = new Touch[0];
        }
        internal static void EndFrame()
        {
            downNow.Clear(); upNow.Clear(); buttonsDown.Clear(); buttonsUp.Clear();
            for (int i = 0; i < 3; i++) mouseDown[i] = mouseUp[i] = false;
        }
        internal static void SetKey(KeyCode key, bool down)
        {
            if (down && held.Add(key)) downNow.Add(key);
            if (!down && held.Remove(key)) upNow.Add(key);
        }
        internal static void SetMouse(int button, bool down)
        {
            if (down && !mouseHeld[button]) mouseDown[button] = true;
            if (!down && mouseHeld[button]) mouseUp[button] = true;
            mouseHeld[button] = down;
        }
        internal static void SetButton(string name, bool down)
        {
            if (down && buttons.Add(name)) buttonsDown.Add(name);
            if (!down && buttons.Remove(name)) buttonsUp.Add(name);
        }
        internal static bool ButtonDown(string name) { return buttonsDown.Contains(name); }
        internal static bool ButtonUp(string name) { return buttonsUp.Contains(name); }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return downNow.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
        public static Vector3 mousePosition { get { return mousePositionValue; } }
        /// <summary>
        /// An axis that was never set gives 0 here and comes back unsmoothed. Unity throws an
        /// ArgumentException for an axis that is not set up, and it smooths keyboard axes over
        /// time.
        /// </summary>
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
        /// <summary>
        /// A button name that was never set gives false here, while Unity throws an
        /// ArgumentException for a button that is not set up.
        /// </summary>
        public static bool GetButton(string name) { return buttons.Contains(name); }
        public static bool GetButtonDown(string name) { return buttonsDown.Contains(name); }
        public static Touch[] touches { get { return touchesValue; } }
    }
}
