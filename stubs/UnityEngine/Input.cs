// Stand-in for the Unity engine (UnityEngine): Input, Touch and Screen, fed by the host (Host.SetMouse, SetTouches,
// PressKey, SetScreen) between frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Screen
    {
        internal static int w = 1080, h = 1920;
        public static int width { get { return w; } }
        public static int height { get { return h; } }
        public static float dpi { get { return 420f; } }
    }

    /// <summary>
    /// The state the host set for the coming frame. A touch stays on the screen until its Ended or Canceled frame has
    /// passed (Began and Moved become Stationary with no delta); as on a phone, the first touch also drives the mouse.
    /// </summary>
    public static class Input
    {
        static Vector3 mouse;
        static bool held, down, up;
        static readonly List<Touch> touchList = new List<Touch>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        public static int touchCount { get { return touchList.Count; } }
        public static Touch GetTouch(int index) { return touchList[index]; }
        public static Touch[] touches { get { return touchList.ToArray(); } }

        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        internal static void SetMouse(Vector3 position, bool pressed)
        {
            mouse = position;
            if (pressed && !held) down = true;
            if (!pressed && held) up = true;
            held = pressed;
        }

        internal static void SetTouches(Touch[] list)
        {
            touchList.Clear();
            touchList.AddRange(list);
            if (list.Length > 0)
                SetMouse(list[0].position, list[0].phase != TouchPhase.Ended && list[0].phase != TouchPhase.Canceled);
        }

        internal static void PressKey(KeyCode key) { keysDown.Add(key); keysHeld.Add(key); }

        internal static void BeginFrame() { }

        // Clears what lasts one frame only.
        internal static void EndFrame()
        {
            down = up = false;
            keysUp.Clear();
            keysUp.UnionWith(keysHeld);
            keysHeld.Clear();
            keysDown.Clear();
            for (int i = touchList.Count - 1; i >= 0; i--)
            {
                Touch t = touchList[i];
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) { touchList.RemoveAt(i); continue; }
                t.phase = TouchPhase.Stationary;
                t.deltaPosition = Vector2.zero;
                touchList[i] = t;
            }
        }
    }

    public static partial class Host
    {
        /// <summary>Screen size in pixels (a portrait phone, 1080 x 1920, until set).</summary>
        public static void SetScreen(int width, int height) { Screen.w = width; Screen.h = height; }

        /// <summary>Mouse position for the next frame; held true presses button 0 (down this frame if it was up),
        /// false releases it (up this frame if it was down).</summary>
        public static void SetMouse(Vector3 position, bool held) { Input.SetMouse(position, held); }

        /// <summary>The touches of the next frame (the first also moves and presses the mouse).</summary>
        public static void SetTouches(params Touch[] touches) { Input.SetTouches(touches); }

        /// <summary>The key is down (GetKeyDown and GetKey) for the next frame only, up (GetKeyUp) the frame after.</summary>
        public static void PressKey(KeyCode key) { Input.PressKey(key); }
    }
}
