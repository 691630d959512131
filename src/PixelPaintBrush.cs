using UnityEngine;

public class PixelPaintBrush {

    /// <summary>
    /// Blends GlowColor along the segment with a falloff, modifying tex in place. Pixels whose RGB
    /// exactly equals CenterColor keep their colour, so the glow does not tint the line's core. The
    /// caller must call Apply.
    /// </summary>
    public static Texture2D PaintGlow( Vector2 from, Vector2 to, float rad, Color GlowColor, Color CenterColor, float hardness, Texture2D tex ){

        // Clamping keeps GetPixels inside the texture. Example: from (5,10), to (40,12), rad 6
        // gives rows 4..18 and columns 0..46.
        float minY = Mathf.Clamp( Mathf.Min( from.y, to.y ) - rad, 0, tex.height );
        float minX = Mathf.Clamp( Mathf.Min( from.x, to.x ) - rad, 0, tex.width );
        float maxY = Mathf.Clamp( Mathf.Max( from.y, to.y ) + rad, 0, tex.height );
        float maxX = Mathf.Clamp( Mathf.Max( from.x, to.x ) + rad, 0, tex.width );
        float areaWidth =  maxX - minX;
        float areaHeight = maxY - minY;
        // Squared distances avoid a square root per pixel. The extra pixel of margin lets edge
        // pixels still receive falloff.
        float sqrRadPlus = (rad + 1) * (rad + 1);
        // The float bounds are truncated to ints here and again in SetPixels, so the read and
        // write regions match.
        Color[] pixels = tex.GetPixels( (int)minX, (int)minY, (int)areaWidth, (int)areaHeight, 0 );
        
        //pixel offset in world space
        Vector2 offset = new Vector2(minX, minY);
        // Pixels are row-major, so the index is y * areaWidth + x.
        for (int y = 0; y < (int)areaHeight; ++y) {
            for (int x = 0; x < (int)areaWidth; ++x) {
                //position of the current pixel in the selected area
                Vector2 pos = new Vector2(x, y) + offset;

                //get nearest point on line, square distance to that point
                Vector2 p = pos + new Vector2(0.5f, 0.5f);
                float sqrDist = (p - Mathfx.NearestPointStrict(from, to, p)).sqrMagnitude;
                if (sqrDist > sqrRadPlus) continue;

                //calculate pixel opacity based on square distance from nearest point
                sqrDist = Mathfx.GaussFalloff( Mathf.Sqrt(sqrDist), rad - 2f);
                // When hardness is 0 the weight is 0, so the check below skips the pixel.
                sqrDist *= hardness;
                if (sqrDist > 0) {
                    Color col_orig = pixels[y * (int)areaWidth + x];
                    // This is an exact float match on RGB only; alpha is ignored.
                    if( col_orig.r == CenterColor.r && col_orig.g == CenterColor.g && col_orig.b == CenterColor.b ){
                        pixels[y * (int)areaWidth + x] = col_orig;
                    }else{
                        pixels[y * (int)areaWidth + x] = Color.Lerp( pixels[y * (int)areaWidth + x], GlowColor, sqrDist);
                    }
                }
            }
        }
        tex.SetPixels( (int)offset.x, (int)offset.y, (int)areaWidth, (int)areaHeight, pixels, 0);
        return tex;
    }

    

    /// <summary>
    /// This is the same segment fill as PaintGlow, with falloff over the full rad and no colour
    /// exclusion.
    /// </summary>
    public static Texture2D PaintOutBoundryLine( Vector2 from, Vector2 to, float rad, Color col, float hardness, Texture2D tex, bool dottedLine = false){
        // The flag is set on every call, even when the clamped area is empty.
        PaintingScript.paintedcomplete = true;
        //setup area
        float minY = Mathf.Clamp(Mathf.Min(from.y, to.y) - rad, 0, tex.height);
        float minX = Mathf.Clamp(Mathf.Min(from.x, to.x) - rad, 0, tex.width);
        float maxY = Mathf.Clamp(Mathf.Max(from.y, to.y) + rad, 0, tex.height);
        float maxX = Mathf.Clamp(Mathf.Max(from.x, to.x) + rad, 0, tex.width);
        float areaWidth =  maxX - minX;
        float areaHeight = maxY - minY;
        float sqrRadPlus = (rad + 1) * (rad + 1);
        Color[] pixels = tex.GetPixels((int)minX, (int)minY, (int)areaWidth, (int)areaHeight, 0);
        
        //pixel offset in world space
        Vector2 offset = new Vector2(minX, minY);
        for (int y = 0; y < (int)areaHeight; ++y) {
            for (int x = 0; x < (int)areaWidth; ++x) {
                //position of the current pixel in the selected area
                Vector2 pos = new Vector2(x, y) + offset;

                //get nearest point on line, square distance to that point
                Vector2 p = pos + new Vector2(0.5f, 0.5f);
                float sqrDist = (p - Mathfx.NearestPointStrict(from, to, p)).sqrMagnitude;
                if (sqrDist > sqrRadPlus) continue;

                //calculate pixel opacity based on square distance from nearest point
                sqrDist = Mathfx.GaussFalloff(Mathf.Sqrt(sqrDist), rad);
                sqrDist *= hardness;
                if (sqrDist > 0) {
                    pixels[y * (int)areaWidth + x] = Color.Lerp(pixels[y * (int)areaWidth + x], col, sqrDist);
                }
            }
        }
        tex.SetPixels((int)offset.x, (int)offset.y, (int)areaWidth, (int)areaHeight, pixels, 0);
        return tex;
    }
}
