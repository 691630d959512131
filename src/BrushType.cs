/*
 * Draws one stroke segment from p1 to p2 onto a texture, picking a Drawing routine by type number
 * and uploading the texture with Apply after each segment. Widths come from BrushWidthControll,
 * which reads and writes the width slots of the shared BrushProperties.current, so a width changed
 * on one segment carries into the next. Multicolor types step a static color index through the
 * list on a timer, and mono types draw with whatever index that leaves. Brush also handles type 7
 * for texture stamps and -1 for erasing.
 */
using System.Collections.Generic;
using UnityEngine;

public class BrushType {
    //1 = MonoColor_FixedBrushWidth_Solid_Line
    //2 = MonoColor_VariableBrushWidth_Solid_Line
    //3 = MultiColor_FixedBrushWidth_Line
    //4 = MultiColor_VariableBrushWidth_Line
    //5 = MonoColor_FixedBrushWidth_Dotted_Line
    //6 = MonoColor_VariableBrushWidth_Dotted_Line

    public static int colorIndex = 0;
    /// <summary>
    /// Time.fixedTime before which IndexPlus will not step the color again; 0 means no step has
    /// happened yet.
    /// </summary>
    private float timeDelay = 0;
    private BrushProperties brush = BrushProperties.current;

    /// <summary>
    /// Step sign for variable widths, shared by every width slot on this instance, so one slot's
    /// call can flip the direction the next slot then uses.
    /// </summary>
    int deltaDirection = 1;
    
    public void Brush( Vector2 p1 , Vector2 p2 , int type , Texture2D texture , List<Color> colors, Texture2D brushTex = null ){        
        // Euclidean segment length, passed on to BrushWidthControll, which skips width changes for
        // segments shorter than 0.5.
        float distance = Vector2.SqrMagnitude( p1 - p2 );
        distance = Mathf.Sqrt(distance);

        // A p2 at the origin is treated as p1, collapsing the segment to a point of no length.
        if( p2 == Vector2.zero ){
            p2 = p1;
            distance = 0;
        }
        //MonoColor FixedBrush Solid Line
        if( type == 1 ){
            Paint_MonoColor_FixedWidth_SolidLine( p1 , p2 , distance , texture , colors );
        }
        //MonoColor VariableBrush Solid Line
        else if( type == 2 ){
            Paint_MonoColor_VariableWidth_SolidLine( p1 , p2 , distance , texture , colors );
        }
        //MultiColor FixedBrush
        else if( type == 3 ){
            Paint_MultiColored_FixedWidth_Line( p1 , p2 , distance , texture , colors  );
        }
        //MultiColor VariableBrush
        else if( type == 4 ){
            Paint_MultiColored_VariableWidth_Line( p1 , p2 , distance , texture , colors );
        }
        //MonoColor_FixedBrushWidth_Dotted_Line
        else if( type == 5 ){
            Paint_MonoColor_FixedWidth_DottedLine( p1 , p2 , distance , texture , colors );
        }
        //MonoColor_VariableBrushWidth_Dotted_Line
        else if( type == 6 ){
            Paint_MonoColor_VariableWidth_DottedLine( p1 , p2 , distance , texture , colors );
        }else if( type == 7 ){
            float newWidth = 0;
            if( PaintingScript.brushIndex == 0 ){
                newWidth = 30;
            }else if( PaintingScript.brushIndex > 0 && PaintingScript.brushIndex <= 2 ){
                newWidth = 0;
            }else{
                newWidth = 25;
            }
            // Stamps brushTex along the segment with spacing of half its width, e.g. 32 for a
            // 64-pixel brush, so brushTex must be non-null for this type.
            Paint_Texture_DottedLine(p1, p2, distance, texture, brushTex , colors, brushTex.width * 0.5f );
        }
        //Eraser
        else if( type == -1 ){
            // Erases with a fixed width of 20 no matter what the stored widths are; type numbers
            // not matched above draw nothing.
            Eraser( p1 , p2 , texture );
        }
    }

    private void Eraser( Vector2 p1 , Vector2 p2 , Texture2D texture ){
        Drawing.Eraser( p1 , p2 , 20 , texture );
        texture.Apply();
    }

    private void Paint_MonoColor_FixedWidth_SolidLine( Vector2 p1 , Vector2 p2 , float distance , Texture2D texture , List<Color> colors ){
        float delta = 0;
        // Resetting slots 1 and 2 on every call, together with delta 0, makes BrushWidthControll
        // return exactly 7 and 3.4 for this type.
        brush.SetBrushWidth( 7 , 1 );
        brush.SetBrushWidth( 3.4f , 2 );

        Drawing.PaintLine( p1 , p2 , BrushWidthControll( delta , new Vector2( 2f, 8f) , distance , 2 ) , BrushWidthControll( delta , new Vector2( 3.5f, 10f) , distance , 1 ) , colors[colorIndex] , brush.getBrushHardness() , texture , true , false );
        texture.Apply();
    }

    private void Paint_MonoColor_VariableWidth_SolidLine( Vector2 p1 , Vector2 p2 , float distance , Texture2D texture , List<Color> colors ){
        // No reset happens here, so width continues from whatever the slots last held, moving by
        // 0.1 per segment within 2..8 for slot 2 and 3.5..10 for slot 1.
        float delta = 0.1f;
        
        Drawing.PaintLine( p1 , p2 , BrushWidthControll( delta , new Vector2( 2f, 8f) , distance , 2 ) , BrushWidthControll( delta , new Vector2( 3.5f, 10f) , distance , 1) , colors[colorIndex] , brush.getBrushHardness() , texture , true , false );
        texture.Apply();
    }

    private void Paint_MultiColored_FixedWidth_Line( Vector2 p1 , Vector2 p2 , float distance , Texture2D texture , List<Color> colors ){
        // Advancing the shared index before drawing makes successive segments cycle through the
        // list.
        IndexPlus( colors );
        float delta = 0;
        brush.SetBrushWidth( 6 , 0 );
        Drawing.PaintColoredLine( p1 , p2 , BrushWidthControll( delta , new Vector2( 2f , 8f) , distance , 0 ) , colors[colorIndex] , brush.getBrushHardness() , texture , false );
        texture.Apply();
    }

    private void Paint_MultiColored_VariableWidth_Line( Vector2 p1 , Vector2 p2 , float distance , Texture2D texture , List<Color> colors ){
        IndexPlus( colors );
        float delta = 0.1f;

        Drawing.PaintColoredLine( p1 , p2 , BrushWidthControll( delta , new Vector2( 2f , 8f) , distance , 0 ) , colors[colorIndex] , brush.getBrushHardness() , texture , false);
        texture.Apply();
    }

    private void Paint_MonoColor_FixedWidth_DottedLine( Vector2 p1 , Vector2 p2 , float distance , Texture2D texture , List<Color> colors ){
        float delta = 0;
        // Matches the solid fixed type apart from slot 1 being 5 and the last PaintLine flag being
        // true.
        brush.SetBrushWidth( 5 , 1 );
        brush.SetBrushWidth( 3.4f , 2 );

        Drawing.PaintLine( p1 , p2 , BrushWidthControll( delta , new Vector2( 2f , 8f) , distance , 2 ) , BrushWidthControll( delta , new Vector2( 3.5f , 10f) , distance , 1 ) , colors[colorIndex] , brush.getBrushHardness() , texture , true , true );
        texture.Apply();
    }

    private void Paint_MonoColor_VariableWidth_DottedLine( Vector2 p1 , Vector2 p2 , float distance , Texture2D texture , List<Color> colors ){
        float delta = 0.1f;

        Drawing.PaintLine( p1, p2 ,  BrushWidthControll( delta , new Vector2( 2f , 8f) , distance , 2 ) , BrushWidthControll( delta , new Vector2( 3.5f , 10f) , distance , 1 ) , colors[colorIndex] , brush.getBrushHardness() , texture , true , true );
        texture.Apply();
    }

    private void Paint_Texture_DottedLine( Vector2 p1 , Vector2 p2 , float distance , Texture2D texture , Texture2D brushTex , List<Color> colors , float deltaDistance ){
        float delta = 0.1f;
        // Colors come from GlobalValues.currentColor, so the colors list is not read on this path.
        Drawing.PaintTextureBrush( p1, p2 , BrushWidthControll( delta, new Vector2(2f, 8f), distance, 2 ), brushTex , texture , GlobalValues.currentColor , deltaDistance );
        texture.Apply();
    }

    /// <summary>
    /// With delta 0 or a segment shorter than 0.5 the stored width is returned unchanged. Otherwise
    /// the width ping-pongs: at or above the upper bound the direction turns down, at or below the
    /// lower it turns up, then it moves by delta, is clamped and stored back. Example: slot 2 at
    /// 7.95, range 2..8, direction 1 gives 8.05, clamped to 8; the next call sees 8 &gt;= 8, flips
    /// to -1 and returns 7.9.
    /// </summary>
    private float BrushWidthControll( float delta , Vector2 widthRange , float deltaPositionChange , int type ){
        if( delta == 0 || deltaPositionChange < 0.5f ){
            return brush.getBrushWidth( type );
        }

        float newWidth = 0;

        if( brush.getBrushWidth( type ) >= widthRange.y ){
            deltaDirection = -1;
        }

        else if( brush.getBrushWidth( type ) <= widthRange.x ){
            deltaDirection = 1;
        }
        newWidth = brush.getBrushWidth( type ) + deltaDirection * delta;

        newWidth = Mathf.Clamp( newWidth , widthRange.x , widthRange.y );

        brush.SetBrushWidth( newWidth , type );
        
        return newWidth;
    }

    private void IndexPlus( List<Color> colors ){
        // Steps at most once per 0.025 s of fixed time and wraps to 0 at the end; colors must hold
        // at least one entry because the painters index it next.
        if( timeDelay == 0 || timeDelay <= Time.fixedTime ){
            timeDelay = Time.fixedTime + 0.025f;
            colorIndex++;
            if( colorIndex >= colors.Count ){
                colorIndex = 0;
            }
        }
    }
}
