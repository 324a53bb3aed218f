// Stand-in for Unity's Input: what the player's typed commands set for one frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static readonly HashSet<int> buttonsDown = new HashSet<int>();
        internal static readonly HashSet<int> buttonsUp = new HashSet<int>();
        internal static float scrollWheel;
        internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();

        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetKeyDown(string name)
        {
            return keysDown.Any(k => string.Equals(k.ToString(), name, StringComparison.OrdinalIgnoreCase));
        }

        public static bool GetKey(KeyCode key)
        {
            return keysDown.Contains(key) || keysHeld.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return buttonsDown.Contains(button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return buttonsUp.Contains(button);
        }

        public static float GetAxis(string axisName)
        {
            return axisName == "Mouse ScrollWheel" ? scrollWheel : 0f;
        }

        /// <summary>After a frame: a key pressed for one frame is released the next (a held key when it is let go); the rest is cleared.</summary>
        internal static void NextFrame()
        {
            keysUp.Clear();
            keysUp.UnionWith(keysDown.Except(keysHeld));
            keysDown.Clear();
            buttonsDown.Clear();
            buttonsUp.Clear();
            scrollWheel = 0f;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Escape = 27,
        Space = 32,
        Comma = 44,
        Minus = 45,
        Period = 46,
        Equals = 61,
        D = 100,
        S = 115,
        W = 119,
        KeypadEnter = 271,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281
    }

    /// <summary>The GUI event being handled: Unity sets it only during OnGUI, which the stand-in never calls.</summary>
    public class Event
    {
        public EventType type;
        public KeyCode keyCode;

        public static Event current
        {
            get { return null; }
        }
    }

    public enum EventType
    {
        KeyUp = 5
    }
}
