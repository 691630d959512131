using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Copies border colours over the fill sprite's texture.
/// </summary>
public class DesolveSpriteTest : MonoBehaviour {

    public SpriteRenderer ImageToFill;
    public SpriteRenderer Border;
    
    private Texture2D ImageToTillTexture;
    private Texture2D borderTexture;

    /// <summary>
    /// Both textures must be readable. Pixels are paired by index, so matching dimensions keep the
    /// border aligned. The sprite's own texture is modified, which affects every sprite that shares
    /// it.
    /// </summary>
    public void MergeImages(){
         ImageToTillTexture = ImageToFill.sprite.texture;
         borderTexture = Border.sprite.texture;

         int one = 0 , two = 0;

        var fillPixels = ImageToTillTexture.GetPixels32();
        var borderPixels = borderTexture.GetPixels32();
        // This is the same array as fillPixels, not a copy.
        var c = fillPixels;

        for (var i = 0; i < Mathf.Min( fillPixels.Length, borderPixels.Length) ; i++){
            // Where border alpha is at least 100 of 255, the border RGB replaces the fill's. The
            // fill alpha is always kept.
            if (borderPixels[i].a >= 100) {
                c[i].r = borderPixels[i].r;
                c[i].g = borderPixels[i].g;
                c[i].b = borderPixels[i].b;
                two++;
            }

            if( borderPixels[i].a < 100){
                one++;
                c[i].r = fillPixels[i].r;
                c[i].g = fillPixels[i].g;
                c[i].b = fillPixels[i].b;
            }
        }
        ImageToTillTexture.SetPixels32(c);
        ImageToTillTexture.Apply();
    }
}
