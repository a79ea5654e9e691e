// Stand-in for the Unity engine: Input. Keys, mouse, tilt and touches hold what the host sets; nothing is pressed otherwise.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, A, C, D, E, S, T, W }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressedThisFrame = new HashSet<KeyCode>();
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static bool mouseHeld, mousePressed;

        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return pressedThisFrame.Contains(key); }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mousePressed; }

        internal static void SetKey(KeyCode key, bool down)
        {
            if (down && held.Add(key)) pressedThisFrame.Add(key);
            if (!down) held.Remove(key);
        }

        internal static void EndFrame()
        {
            pressedThisFrame.Clear();
            mousePressed = false;
        }

        internal static void Reset()
        {
            axes.Clear();
            held.Clear();
            pressedThisFrame.Clear();
            touches.Clear();
            mouseHeld = mousePressed = false;
            mousePosition = acceleration = Vector3.zero;
        }
    }
}
