// Stand-in for the Unity engine's immediate-mode GUI: GUI, GUIStyle, GUIStyleState and EventType (no engine
// runs here, nothing is drawn and no button is ever pressed).
namespace UnityEngine
{
    public enum EventType { }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; } = new GUIStyleState();
        public int fontSize { get; set; }
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
    }
}
