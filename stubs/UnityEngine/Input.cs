// Stand-in for UnityEngine.Input: one mouse driven by EngineHost's commands (button 0), one key per
// frame, no touches.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Period = 46,
    }

    public struct Touch
    {
        public int fingerId { get; }
        public Vector2 position { get; }
        public Vector2 deltaPosition { get; }
        public float deltaTime { get; }
        public int tapCount { get; }
        public TouchPhase phase { get; }
    }

    public static class Input
    {
        // The button state of the current frame, set by EngineHost at the start of each frame.
        internal static Vector3 s_mousePosition;
        internal static bool s_down, s_held, s_up;
        internal static KeyCode s_key;

        public static Vector3 mousePosition { get { return s_mousePosition; } }
        public static int touchCount { get { return 0; } }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_down;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_held;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_up;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key != KeyCode.None && key == s_key;
        }

        // There are no touches, so every index answers an empty touch.
        public static Touch GetTouch(int index)
        {
            return new Touch();
        }
    }
}
