// Stand-in for the Unity engine's Input, Touch and TouchPhase (no engine runs here): nothing is read from
// a device; a test sets touches, the mouse and axes through the setters below.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Moved = 1 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static Touch[] s_touches = new Touch[0];
        private static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
        private static readonly bool[] s_buttons = new bool[3];
        private static readonly int[] s_downFrame = { -1, -1, -1 };

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get; set; }

        public static Touch[] touches
        {
            get { return (Touch[])s_touches.Clone(); }
            set { s_touches = value == null ? new Touch[0] : (Touch[])value.Clone(); }
        }

        public static int touchCount { get { return s_touches.Length; } }
        public static Touch GetTouch(int index) { return s_touches[index]; }

        public static float GetAxis(string axisName) { float v; return s_axes.TryGetValue(axisName, out v) ? v : 0f; }
        public static void SetAxis(string axisName, float value) { s_axes[axisName] = value; }

        public static bool GetMouseButton(int button) { return s_buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return s_downFrame[button] == Time.frameCount; }

        // A press counts as "down" during the next frame that runs.
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !s_buttons[button]) s_downFrame[button] = Time.frameCount + 1;
            s_buttons[button] = pressed;
        }
    }
}
