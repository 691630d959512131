// Replacement for the GUIControls colour wheel: RGBCircle picks the wheel texture's colour under the held mouse.
using UnityEngine;

public static class GUIControls
{
    // The wheel fills the current GUILayout area. While the mouse is held over an opaque pixel of the wheel the
    // colour under it is returned; otherwise the colour passed in. The label is not drawn.
    public static Color RGBCircle(Color color, string label, Texture2D wheel)
    {
        Rect? open = GUILayout.CurrentArea;
        if (wheel == null || open == null || !Input.GetMouseButton(0))
            return color;
        Rect area = open.Value;
        // GUI coordinates run from the screen's top-left, the mouse from its bottom-left.
        float gx = Input.mousePosition.x;
        float gy = Screen.height - Input.mousePosition.y;
        float u = (gx - area.x) / area.width;
        float v = 1f - (gy - area.y) / area.height;
        if (!(u >= 0f && u < 1f && v >= 0f && v < 1f))
            return color;
        Color under = wheel.GetPixel((int)(u * wheel.width), (int)(v * wheel.height));
        return under.a > 0.5f ? under : color;
    }
}
