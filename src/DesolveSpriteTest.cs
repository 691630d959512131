/*
 * Copies the RGB of every border pixel whose alpha is at least 100 into the fill sprite's texture
 * at the same index, keeping the fill's own alpha, then uploads the result. Only as many pixels as
 * the shorter array holds are walked, and the fill texture is changed in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class DesolveSpriteTest : MonoBehaviour {

    public SpriteRenderer ImageToFill;
    public SpriteRenderer Border;
    
    private Texture2D ImageToTillTexture;
    private Texture2D borderTexture;

    public void MergeImages(){
         ImageToTillTexture = ImageToFill.sprite.texture;
         borderTexture = Border.sprite.texture;

        var fillPixels = ImageToTillTexture.GetPixels32();
        var borderPixels = borderTexture.GetPixels32();

        for (var i = 0; i < Mathf.Min( fillPixels.Length, borderPixels.Length) ; i++){
            if (borderPixels[i].a >= 100) {
                fillPixels[i].r = borderPixels[i].r;
                fillPixels[i].g = borderPixels[i].g;
                fillPixels[i].b = borderPixels[i].b;
            }
        }
        ImageToTillTexture.SetPixels32(fillPixels);
        ImageToTillTexture.Apply();
    }
}
