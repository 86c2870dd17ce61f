// Stand-in for the Unity engine's immediate-mode GUI: GUI, GUIStyle, GUIStyleState and EventType (no engine
// runs here, nothing is drawn and no button is ever pressed).
namespace UnityEngine
{
    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, Repaint = 7, Layout = 8 }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public int fontSize { get; set; }
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
    }
}
