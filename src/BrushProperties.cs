/*
 * Holds per-brush settings (texture, hardness, color and three width slots) in one shared static
 * instance that painting code writes and reads between strokes. The width setter and getter map a
 * type number to a slot: types 0, 3 and 4 share one slot, while 1 and 2 each have their own.
 */
using UnityEngine;

public class BrushProperties {
    
    /// <summary>
    /// Shared instance that BrushType writes widths into and reads back on later calls, so width
    /// values carry over from one stroke to the next.
    /// </summary>
    public static BrushProperties current  = new BrushProperties();
    
    private Texture2D texture { get; set; }
    private float ranbowBrushWidth { get; set; } 
    private float shineoBrushStorke { get; set; }
    private float shineoBrushWidth { get; set; } 
    private float brushHardness { get; set; } 
    private Color color { get; set; } 
    
    public void SetTexture( Texture2D texture ){
        this.texture = texture;
    }

    /// <summary>
    /// Type numbers outside 0..4 are ignored and leave every slot unchanged.
    /// </summary>
    public void SetBrushWidth( float witdh , int type = 0 ){
        //0 = ruinbowFixed
        if( type == 0 ){
            ranbowBrushWidth = witdh;
        }
        //1 = ShineoFilled Stroke
        else if( type == 1 ){
            shineoBrushStorke = witdh;
        }
        //2 = Shineo Dotted
        else if( type == 2 ){
            shineoBrushWidth = witdh;
        }
        //3 = ruinbowFixed
        else if( type == 3 ){
            ranbowBrushWidth = witdh;
        }
        //4 = ruinbowFixed
        else if( type == 4 ){
            ranbowBrushWidth = witdh;
        }
    }

    public void SetBrushHardnes( float hardness ){
        brushHardness = hardness;
    }

    public void SetBrushColor( Color color ){
        this.color = color;
    }
    
    public Texture2D getTexture(){
        return texture;
    }
    
    /// <summary>
    /// Types outside 0..4 return 0 instead of any stored width.
    /// </summary>
    public float getBrushWidth( int type = 0 ){
        //0 = ruinbowFixed
        if( type == 0 ){
            return ranbowBrushWidth;
        }
        //1 = ShineoFilled Stroke
        else if( type == 1 ){
            return shineoBrushStorke;
        }
        //2 = Shineo Dotted
        else if( type == 2 ){
            return shineoBrushWidth;
        }
        //3 = ruinbowFixed
        else if( type == 3 ){
            return ranbowBrushWidth;
        }
        //4 = ruinbowFixed
        else if( type == 4 ){
            return ranbowBrushWidth;
        }
        return 0;
    }

    public float getBrushHardness(){
        return brushHardness;
    }

    public Color getBrushColor(){
        return color;
    }
}
