// Stand-in for the Mathfx maths helpers: not their code, written from the game's calls
// (Cleaner's brush strokes on a texture).
using UnityEngine;

public static class Mathfx
{
    /// <summary>The point of the segment from lineStart to lineEnd nearest to point (never beyond its ends).</summary>
    public static Vector2 NearestPointStrict(Vector2 lineStart, Vector2 lineEnd, Vector2 point)
    {
        Vector2 line = lineEnd - lineStart;
        float lengthSquared = line.sqrMagnitude;
        if (lengthSquared <= 0f) return lineStart;
        float t = Mathf.Clamp01(((point.x - lineStart.x) * line.x + (point.y - lineStart.y) * line.y) / lengthSquared);
        return lineStart + line * t;
    }

    /// <summary>
    /// A bell-shaped falloff: 1 at distance 0, falling smoothly toward 0 at inRadius (a Gaussian whose
    /// standard deviation is a third of the radius, so about 1% is left at the radius).
    /// </summary>
    public static float GaussFalloff(float distance, float inRadius)
    {
        if (inRadius <= 0f) return distance <= 0f ? 1f : 0f;
        float sigma = inRadius / 3f;
        return Mathf.Clamp01(Mathf.Exp(-(distance * distance) / (2f * sigma * sigma)));
    }
}
