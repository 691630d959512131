/*
 * Maps a screen point, either the pointer or a given position, to viewport space and casts a
 * camera ray for IntersectsSprite, which supplies the pixel colour and position. Points outside
 * the 0–1 viewport return false with a default colour and zero position.
 */
using UnityEngine;

public partial class SpriteProperties
{
    /// <summary>
    /// Gets the sprite pixel color under mouse pointer.
    /// </summary>
    /// <returns><c>true</c>, if sprite pixel color under mouse pointer was gotten, <c>false</c> otherwise.</returns>
    /// <param name="color">Color.</param>
    public static bool GetSpritePixelColorUnderMousePointer(SpriteRenderer spriteRenderer, out Color color,out Vector2 position,GameObject gameobject)
    {
        color = default(Color);
        position = Vector2.zero;

        Camera cam = Camera.main;
        Vector2 cursourPos = Input.mousePosition;
        Vector2 screenPos = cam.ScreenToViewportPoint(cursourPos);

        if (screenPos.x < 0f || screenPos.x > 1f || screenPos.y < 0f || screenPos.y > 1f)
            return false;

        Ray ray = cam.ViewportPointToRay(screenPos);

		return IntersectsSprite(spriteRenderer,ray, out color,out position,gameobject);
    }

    /// <summary>
    /// Takes a screen-space point, not a world position, so callers pass pixel coordinates.
    /// </summary>
    public static bool GetSpritePixelColorUnderObject(SpriteRenderer spriteRenderer, out Color color, out Vector2 position, GameObject gameobject, Vector2 ObjectPos)
    {
        color = default(Color);
        position = Vector2.zero;
        Camera cam = Camera.main;
        Vector2 cursourPos = ObjectPos;
        Vector2 screenPos = cam.ScreenToViewportPoint(cursourPos);

        if (screenPos.x < 0f || screenPos.x > 1f || screenPos.y < 0f || screenPos.y > 1f)
            return false;

        Ray ray = cam.ViewportPointToRay(screenPos);

        return IntersectsSprite(spriteRenderer, ray, out color, out position, gameobject);
    }

}
