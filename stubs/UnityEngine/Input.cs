// Stand-in for the Unity engine: Input. The host sets the device's tilt; no key, mouse button or touch is ever pressed.
namespace UnityEngine
{
    public enum KeyCode { A, C, D, E, S, T, W }

    public enum TouchPhase { Began }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static Vector3 acceleration { get; internal set; }
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new System.ArgumentException("Index out of bounds."); }

        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }

        internal static void Reset()
        {
            acceleration = Vector3.zero;
        }
    }
}
