//this package has the methods to control color brush on the texture etc

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Drawing
{

    public enum Samples
    {
        None,
        Samples2,
        Samples4,
        Samples8,
        Samples16,
        Samples32,
        RotatedDisc
    }

    public static Drawing.Samples NumSamples = Drawing.Samples.Samples4;
    public static List<Vector3> positionsList = new List<Vector3>();

    ///3///Drag and Draw line
    public static void PaintLine(Vector2 from, Vector2 to, float lineRad, float glowRad, Color col, float hardness, Texture2D tex, bool boundryCheck, bool dottedLine = false)
    {
        // The glow is painted with radius glowRad + 20, and the solid stroke below is drawn onto
        // the texture this call returns, not onto tex directly.
        textureTemp = PixelPaintBrush.PaintGlow(from, to, glowRad + 20, col, new Color(254f / 255f, 254f / 255f, 254f / 255f, 1), 1f, tex);
        if (!dottedLine)
        {
            PixelPaintBrush.PaintOutBoundryLine(from, to, lineRad + 1, new Color(254f / 255f, 254f / 255f, 254f / 255f, 1), 100, textureTemp, false);
        }
        else
        {
            // The arguments are passed swapped here and swapped back when drawDottedLine starts
            // the coroutine, so drawDottedLines receives from and to in their original order.
            drawDottedLine(to, from, lineRad, tex);
        }
    }

    ///3///Drag and Draw line
    public static void Eraser(Vector2 from, Vector2 to, float Rad, Texture2D tex)
    {
        // Erasing is a white stroke of radius Rad, and its result replaces textureTemp.
        textureTemp = PixelPaintBrush.PaintOutBoundryLine(from, to, Rad, Color.white, 100, tex, false);
    }


    ///3///Drag and Draw line
    public static Texture2D PaintColoredLine(Vector2 from, Vector2 to, float rad, Color col, float hardness, Texture2D tex, bool boundryCheck)
    {
        return PixelPaintBrush.PaintOutBoundryLine(from, to, rad, col, 100, tex, false);
    }

    ///3///Drag and Patterns
    public static Texture2D PaintPatterns(Vector2 from, Vector2 to, float rad, float hardness, Texture2D paternText, Texture2D tex, bool enableBoundry)
    {
        return PatternPaintBrush.PaintOutBoundryPatterns(from, to, rad, hardness, paternText, tex);
    }

    ///3///Drag and Patterns
    public static Texture2D PaintTextureBrush(Vector2 from, Vector2 to, float rad, Texture2D brush, Texture2D tex, Color col, float DistanceCheck)
    {
        // A DistanceCheck of zero stamps on every call; otherwise, with DistanceCheck 10 and an
        // anchor at (0,0), a call at (4,0) returns tex unchanged and a call at (12,0) stamps and
        // moves the anchor to (12,0).
        if (DistanceCheck == 0)
        {
            return TexturePaintBrush.PaintOutBoundryPatterns(from, to, rad, brush, tex, col);
        }
        else
        {
            // The point (-100,-100) means no anchor is set; this method never restores it, so the
            // anchor carries over from one stroke to the next.
            if (startPosition == Vector2.one * -100)
            {
                startPosition = from;
                distanceCount = 0;
            }
            distanceCount = Vector2.Distance(startPosition, from);
            if (distanceCount > DistanceCheck)
            {
                startPosition = from;
                return TexturePaintBrush.PaintOutBoundryPatterns(from, to, rad, brush, tex, col);
            }
            else
                return tex;
        }
    }

    #region DottedLine
    /// <summary>
    /// distanceCount and startPosition are shared by PaintTextureBrush and the dotted-line
    /// coroutine, so using both tools moves the same anchor.
    /// </summary>
    static float distanceCount = 0;
    static Vector2 startPosition = Vector2.one * -100;
    static Texture2D textureTemp;

    static void drawDottedLine(Vector2 from, Vector2 to, float lineRad, Texture2D tex)
    {
        // The static coroutine needs a host, so monobehaviour must be assigned first or this call
        // throws NullReferenceException.
        monobehaviour.StartCoroutine(drawDottedLines(to, from, lineRad, tex));
    }

    static IEnumerator drawDottedLines(Vector2 from, Vector2 to, float lineRad, Texture2D tex)
    {
        // Yielding a plain value makes Unity resume the rest of the coroutine one frame later.
        yield return from;
        if (startPosition == Vector2.one * -100)
        {
            startPosition = from;
            distanceCount = 0;
        }

        distanceCount = Vector2.Distance(startPosition, from);
        // A segment is drawn only once the point is more than 15 pixels from the anchor; the reset
        // makes the next call's point the new anchor, so the gaps come from those calls that only
        // set the anchor.
        if (distanceCount > 15)
        {
            distanceCount = 0;
            startPosition = Vector2.one * -100;
            Debug.Log("From=" + from + " TO = " + to);
            PixelPaintBrush.PaintOutBoundryLine(from, to, lineRad, new Color(254f / 255f, 254f / 255f, 254f / 255f, 1), 100, tex, true);

        }
        Debug.Log("Distance is =" + distanceCount);
    }
    public static MonoBehaviour monobehaviour;
    #endregion
}
