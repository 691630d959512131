//This class has the pattern brush functionality
using UnityEngine;

public class PatternPaintBrush
{
    public static Texture2D PaintOutBoundryPatterns(Vector2 from, Vector2 to ,float rad, float hardness,Texture2D paternText , Texture2D tex)
    {
        // The working rectangle is the segment's bounding box grown by rad and clamped to the
        // texture, e.g. from (5,10), to (30,10), rad 8 on 64x64 gives x 0..38 and y 2..18.
        float _yMin = Mathf.Clamp(Mathf.Min(from.y, to.y) - rad, 0, tex.height);
        float _xMin = Mathf.Clamp(Mathf.Min(from.x, to.x) - rad, 0, tex.width);
        float _yMax = Mathf.Clamp(Mathf.Max(from.y, to.y) + rad, 0, tex.height);
        float _xMax = Mathf.Clamp(Mathf.Max(from.x, to.x) + rad, 0, tex.width);
        float _w = _xMax - _xMin;
        float _h = _yMax - _yMin;

        float _rr = (rad + 1) * (rad + 1);
        Color[] _textureColors = tex.GetPixels((int)_xMin, (int)_yMin, (int)_w, (int)_h, 0);
        Vector2 _paintPos = new Vector2(_xMin, _yMin);


        // The pattern is read from the same rectangle, so it stays fixed to texture coordinates
        // and must cover that region.
        Color[] _brushColors = paternText.GetPixels((int)_paintPos.x, (int)_paintPos.y, (int)_w, (int)_h, 0);

        for (int y = 0; y < (int)_h; y++)
        {
            for (int x = 0; x < (int)_w; x++)
            {


                Vector2 _pixPos = new Vector2(x, y) + _paintPos;
                Vector2 _pixCenterPos = _pixPos + new Vector2(0.5f, 0.5f);
                float _strength;

                // This is the squared distance from the pixel center to the nearest point on the
                // segment; pixels farther than rad + 1 are skipped.
                _strength = (_pixCenterPos - Mathfx.NearestPointStrict(from, to, _pixCenterPos)).sqrMagnitude;
                if (_strength > _rr)
                    continue;

                // Gaussian falloff over distance, scaled by hardness, sets how far the pattern
                // replaces the existing color; zero or less keeps the pixel.
                _strength = Mathfx.GaussFalloff(Mathf.Sqrt(_strength), rad) * (hardness);
                Color _pixCol;
                if (_strength > 0f)
                    _pixCol = Color.Lerp(_textureColors[y * (int)_w + x], _brushColors[y * (int)_w + x], _strength);
                else
                    _pixCol = _textureColors[y * (int)_w + x];
                _textureColors[y * (int)_w + x] = _pixCol;
            }
        }

        tex.SetPixels((int)_paintPos.x, (int)_paintPos.y, (int)_w, (int)_h, _textureColors, 0);
        return tex;
    }
}
