/*
 * Evaluates a cubic Bézier curve and its first derivative from four control points, with t clamped
 * to 0–1.
 */
using UnityEngine;

namespace Velnotia
{
    public static class Bezier
    {

        public static Vector3 GetPoint (Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) 
        {
            t = Mathf.Clamp01(t);
            float oneMinusT = 1f - t;
            // Bernstein weighting: t=0 gives p0, t=1 gives p3, and t=0.5 weights the points 0.125,
            // 0.375, 0.375, 0.125.
            return
                oneMinusT * oneMinusT * oneMinusT * p0 +
                3f * oneMinusT * oneMinusT * t * p1 +
                3f * oneMinusT * t * t * p2 +
                t * t * t * p3;
        }

        public static Vector3 GetFirstDerivative (Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            t = Mathf.Clamp01(t);
            float oneMinusT = 1f - t;
            // At t=0 this is 3·(p1−p0), so the curve leaves p0 heading toward p1.
            return 
                3f * oneMinusT * oneMinusT * (p1 - p0) +
                6f * oneMinusT * t * (p2 - p1) +
                3f * t * t * (p3 - p2);
        }
    }
}
