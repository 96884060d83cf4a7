// Stand-in for the Unity engine's debug drawing and immediate-mode GUI: Debug.DrawLine and GUI.Box record what
// they are given, where the host can read it, instead of drawing.
using System.Collections.Generic;

namespace UnityEngine
{
    public record DrawnLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest);

    public record DrawnBox(Rect position, string text, GUIStyle style);

    public static class Debug
    {
        public static readonly List<DrawnLine> lines = new List<DrawnLine>();

        public static void DrawLine(Vector3 start, Vector3 end) => DrawLine(start, end, Color.white);

        public static void DrawLine(Vector3 start, Vector3 end, Color color) => DrawLine(start, end, color, 0f);

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) => DrawLine(start, end, color, duration, true);

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
        {
            lines.Add(new DrawnLine(start, end, color, duration, depthTest));
        }
    }

    public static class GUI
    {
        public static readonly List<DrawnBox> boxes = new List<DrawnBox>();

        public static GUISkin skin { get; } = new GUISkin();

        public static void Box(Rect position, string text, GUIStyle style) => boxes.Add(new DrawnBox(position, text, style));

        public static void Box(Rect position, GUIContent content, GUIStyle style) => Box(position, content.text, style);
    }

    public class GUISkin
    {
        public GUIStyle box { get; } = new GUIStyle { fontSize = 12 };
    }

    public class GUIStyle
    {
        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            alignment = other.alignment;
            normal.textColor = other.normal.textColor;
        }

        public int fontSize { get; set; }
        public TextAnchor alignment { get; set; }
        public GUIStyleState normal { get; } = new GUIStyleState();

        /// <summary>
        /// Each character half the font size wide, one font size high.
        /// </summary>
        public Vector2 CalcSize(GUIContent content) => new Vector2(content.text.Length * fontSize / 2f, fontSize);
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIContent
    {
        public GUIContent(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        MiddleCenter = 4
    }
}
