using UnityEngine;

public partial class SpriteProperties
{
    /// <summary>
    /// Finds where the ray meets the sprite's plane (z of the sprite's transform) and the texture
    /// pixel there. The sprite is taken as unrotated, placed by its pivot, pixels per unit and the
    /// transform's scale.
    /// </summary>
    /// <returns><c>true</c> with the pixel's colour and position in the texture, <c>false</c> when the ray misses the sprite.</returns>
    public static bool IntersectsSprite(SpriteRenderer spriteRenderer, Ray ray, out Color color, out Vector2 position, GameObject gameobject)
    {
        color = default(Color);
        position = Vector2.zero;

        Sprite sprite = spriteRenderer.sprite;
        if (sprite == null || ray.direction.z == 0f)
            return false;

        Transform spriteTransform = spriteRenderer.transform;
        float distance = (spriteTransform.position.z - ray.origin.z) / ray.direction.z;
        if (distance < 0f)
            return false;
        Vector3 hit = ray.origin + ray.direction * distance;

        // From world units to the sprite's pixels, counted from the corner of its rect.
        Vector3 scale = spriteTransform.lossyScale;
        float x = (hit.x - spriteTransform.position.x) / scale.x * sprite.pixelsPerUnit + sprite.pivot.x;
        float y = (hit.y - spriteTransform.position.y) / scale.y * sprite.pixelsPerUnit + sprite.pivot.y;
        if (x < 0f || y < 0f || x >= sprite.rect.width || y >= sprite.rect.height)
            return false;

        int textureX = (int)(sprite.rect.x + x);
        int textureY = (int)(sprite.rect.y + y);
        color = sprite.texture.GetPixel(textureX, textureY);
        position = new Vector2(textureX, textureY);
        return true;
    }

    /// <summary>
    /// Same as IntersectsSprite, but true only when the pixel's red, green and blue are equal:
    /// white, grey or black, that is not yet coloured.
    /// </summary>
    public static bool PixelColorIsGrey(SpriteRenderer spriteRenderer, Ray ray, out Color color, out Vector2 position, GameObject gameobject)
    {
        return IntersectsSprite(spriteRenderer, ray, out color, out position, gameobject)
            && color.r == color.g && color.g == color.b;
    }
}
