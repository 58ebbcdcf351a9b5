// Stand-in for Unity's immediate-mode GUI (GUI, GUIUtility, GUIStyle, GUISkin) and its input and
// time (Screen, Input, Time). Nothing is rendered: what a frame draws is recorded in Engine.Drawn,
// and a tap is delivered to the first GUI.Button, in drawing order, whose rect holds the point.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScaleMode { StretchToFill }

    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin : Object { }

    public static class GUI
    {
        public static GUISkin skin;
        public static Color color = Color.white;
        public static int depth;
        public static Matrix4x4 matrix;
        // Each group: its top-left corner on screen and the visible part of the screen inside it.
        static readonly Stack<(Vector2 origin, Rect clip)> groups = new Stack<(Vector2, Rect)>();

        /// <summary>Each script's OnGUI starts with the default colour, matrix and skin, and its own depth.</summary>
        internal static void BeginScript(int scriptDepth)
        {
            groups.Clear();
            groups.Push((Vector2.zero, new Rect(0, 0, Screen.width, Screen.height)));
            skin = null;
            color = Color.white;
            matrix = Matrix4x4.identity;
            depth = scriptDepth;
        }

        static Rect OnScreen(Rect r)
        {
            Vector2 o = groups.Peek().origin;
            return new Rect(o.x + r.x, o.y + r.y, r.width, r.height);
        }

        static bool Visible(Rect r)
        {
            Rect c = groups.Peek().clip;
            return r.x < c.x + c.width && r.x + r.width > c.x && r.y < c.y + c.height && r.y + r.height > c.y;
        }

        static Rect Record(string kind, string name, Rect r)
        {
            Rect s = OnScreen(r);
            if (Visible(s)) Engine.Drawn.Add(new Drawn { kind = kind, name = name, rect = s, alpha = color.a });
            return s;
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill)
        {
            if (image == null) throw new System.ArgumentNullException(nameof(image));
            Record("texture", image.name, position);
        }

        public static bool Button(Rect position, string text, GUIStyle style = null)
        {
            Rect s = Record("button", text, position);
            if (Engine.tap is Vector2 p && s.Contains(p) && groups.Peek().clip.Contains(p))
            {
                Engine.tap = null;
                return true;
            }
            return false;
        }

        public static string TextArea(Rect position, string text, int maxLength, GUIStyle style)
        {
            Record("text", text, position);
            return text;
        }

        public static void BeginGroup(Rect position)
        {
            Rect s = OnScreen(position), c = groups.Peek().clip;
            float x = System.Math.Max(s.x, c.x), y = System.Math.Max(s.y, c.y);
            float w = System.Math.Min(s.x + s.width, c.x + c.width) - x, h = System.Math.Min(s.y + s.height, c.y + c.height) - y;
            groups.Push((new Vector2(s.x, s.y), new Rect(x, y, System.Math.Max(w, 0), System.Math.Max(h, 0))));
        }

        public static void EndGroup() => groups.Pop();
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) =>
            GUI.matrix = new Matrix4x4 { angle = GUI.matrix.angle + angle, pivot = pivotPoint };
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 800;
        /// <summary>0, as on a device that does not report its density.</summary>
        public static float dpi { get; set; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>Escape stands for the device back button, held for one frame.</summary>
        public static bool GetKey(KeyCode key) => key == KeyCode.Escape && Engine.escape;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }
}
