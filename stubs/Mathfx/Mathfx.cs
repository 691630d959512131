// Replacement for the Mathfx maths helper: the nearest point on a segment and a smooth brush falloff.
using System;
using UnityEngine;

public static class Mathfx
{
    // The point of the segment from-to nearest to point (an end point when the projection falls outside).
    public static Vector2 NearestPointStrict(Vector2 from, Vector2 to, Vector2 point)
    {
        Vector2 dir = to - from;
        float len2 = dir.x * dir.x + dir.y * dir.y;
        if (len2 == 0f)
            return from;
        float t = ((point.x - from.x) * dir.x + (point.y - from.y) * dir.y) / len2;
        if (t < 0f) t = 0f;
        if (t > 1f) t = 1f;
        return new Vector2(from.x + dir.x * t, from.y + dir.y * t);
    }

    // 1 at the centre, falling smoothly (Gaussian) to about 0.02 at the radius; 0 beyond a zero radius.
    public static float GaussFalloff(float distance, float inRadius)
    {
        if (inRadius <= 0f)
            return distance <= 0f ? 1f : 0f;
        float d = distance / inRadius;
        float v = (float)Math.Exp(-4.0 * d * d);
        return v < 0f ? 0f : (v > 1f ? 1f : v);
    }
}
