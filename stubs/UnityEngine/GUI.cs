// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI that OnGUI code opens (GUI.skin, GUILayout areas).
// Nothing is drawn; the open area is kept so that a control can test the mouse against it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUISkin : Object { }

    public class GUIStyle
    {
        public string name = "";
        public GUIStyle() { }
        public GUIStyle(string name) { this.name = name; }
        public static GUIStyle none { get { return new GUIStyle(); } }
        public static implicit operator GUIStyle(string name) { return new GUIStyle(name); }
    }

    public static class GUI
    {
        public static GUISkin skin;
    }

    public static class GUILayout
    {
        static readonly Stack<Rect> areas = new Stack<Rect>();

        /// <summary>The innermost open area in GUI coordinates (pixels from the screen's top-left), null when none is open.</summary>
        internal static Rect? CurrentArea { get { return areas.Count > 0 ? areas.Peek() : (Rect?)null; } }

        public static void BeginArea(Rect screenRect) { BeginArea(screenRect, "", GUIStyle.none); }
        public static void BeginArea(Rect screenRect, string text, GUIStyle style)
        {
            // A nested area is placed inside its parent, as in Unity.
            if (areas.Count > 0) screenRect = new Rect(screenRect.x + areas.Peek().x, screenRect.y + areas.Peek().y, screenRect.width, screenRect.height);
            areas.Push(screenRect);
        }

        public static void EndArea()
        {
            if (areas.Count > 0) areas.Pop();
        }
    }
}
