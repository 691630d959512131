// Replacement for the TextureScale helper: nearest-neighbour scaling of a texture into a new copy.
using UnityEngine;

public static class TextureScale
{
    // Returns a new width x height texture, each pixel taken from the source pixel it falls on.
    public static Texture2D Point(Texture2D tex, int width, int height)
    {
        Color32[] src = tex.GetPixels32();
        int sw = tex.width, sh = tex.height;
        var dst = new Color32[width * height];
        for (int y = 0; y < height; y++)
        {
            int sy = (int)((long)y * sh / height);
            for (int x = 0; x < width; x++)
            {
                int sx = (int)((long)x * sw / width);
                dst[y * width + x] = src[sy * sw + sx];
            }
        }
        var result = new Texture2D(width, height);
        result.SetPixels32(dst);
        result.Apply();
        return result;
    }
}
