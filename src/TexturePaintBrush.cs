/*
 * Stamps a tinted brush texture onto a target texture over the box around a line segment, using
 * each brush pixel's alpha as the blend weight. The rad argument is replaced by half the brush
 * width, and the box is capped at the brush's size so brush pixels can be read with the same x, y
 * as the box.
 */
using UnityEngine;

public class TexturePaintBrush {
    private static int X_Pixel = 0;
    private static int Y_Pixel = 0;

    public static Texture2D PaintOutBoundryPatterns( Vector2 from, Vector2 to, float rad, Texture2D brush, Texture2D tex, Color col){
        // Raised on every call, before any pixel is touched.
        PaintingScript.paintedcomplete = true;
        rad = brush.width/2;

        //setup area
        float minY = Mathf.Clamp(Mathf.Min(from.y, to.y) - rad, 0, tex.height);
        float minX = Mathf.Clamp(Mathf.Min(from.x, to.x) - rad, 0, tex.width);
        float maxY = Mathf.Clamp(Mathf.Max(from.y, to.y) + rad, 0, tex.height);
        float maxX = Mathf.Clamp(Mathf.Max(from.x, to.x) + rad, 0, tex.width);

        // Capping at the brush size keeps brushPixels[y * brush.width + x] in range. Example: a
        // 32-pixel brush gives rad 16; from (100,100) to (110,100) spans x 84..126, 42 wide,
        // capped to 32, so only x 84..115 are painted.
        float areaWidth =  Mathf.Clamp( maxX - minX, 0, brush.width );
        float areaHeight = Mathf.Clamp( maxY - minY, 0, brush.height );
        float sqrRadPlus = (rad + 1) * (rad + 1);
        Color[] pixels = tex.GetPixels((int)minX, (int)minY, (int)areaWidth, (int)areaHeight, 0);
        
        //pixel offset in world space
        Vector2 offset = new Vector2(minX, minY);
        Color[] brushPixels = brush.GetPixels();
        for( int i = 0 ; i < brushPixels.Length ; i++){
            float red = 0, green = 0, blue = 0;
           
            red = brushPixels[i].r * col.r ;
            green = brushPixels[i].g * col.g;
            blue = brushPixels[i].b * col.b ;

            // Channel products above 1 are brought down by subtracting 1.
            if( red > 1 )
                red -= 1;

            if( green > 1 )
                green -= 1;

            if( blue > 1 )
                blue -= 1;

            brushPixels[i] = new Color( red , green , blue , brushPixels[i].a );
        }

        for (int y = 0; y < (int)areaHeight; ++y) {
            for (int x = 0; x < (int)areaWidth; ++x) {
                //position of the current pixel in the selected area
                Vector2 pos = new Vector2(x, y) + offset;

                //get nearest point on line, square distance to that point
                Vector2 p = pos + new Vector2(0.5f, 0.5f);
                float sqrDist = (p - Mathfx.NearestPointStrict(from, to, p)).sqrMagnitude;
                if (sqrDist > sqrRadPlus) continue;

                //calculate pixel opacity based on square distance from nearest point
                sqrDist = brushPixels[y * brush.width + x].a;
                if (sqrDist > 0) {
                    Color col_orig = pixels[y * (int)areaWidth + x];
                    // Pixels whose red, green and blue are all at or below this threshold keep
                    // their color.
                    if ( col_orig.r <= 0.011764706f && col_orig.g <= 0.011764706f && col_orig.b <= 0.011764706f) {
                        pixels[y * (int)areaWidth + x] = pixels[y * (int)areaWidth + x];
                    }else{
                        pixels[y * (int)areaWidth + x] = Color.Lerp(pixels[y * (int)areaWidth + x], brushPixels[y * brush.width + x], sqrDist);
                    }
                }
            }
        }
        tex.SetPixels((int)offset.x, (int)offset.y, (int)areaWidth, (int)areaHeight, pixels, 0);
        return tex;
    }
}
