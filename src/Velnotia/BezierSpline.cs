using UnityEngine;

namespace Velnotia
{
    public class BezierSpline : MonoBehaviour 
    {
        /// <summary>
        /// Curves share end points, so each extra curve adds three points. Four points make one
        /// curve and seven make two.
        /// </summary>
        public int CurveCount {
            get {
                return (points.Length - 1) / 3;
            }
        }

        public Vector3[] points;

        // Initialize the curve
        public void Reset () {
            points = new Vector3[] {
                new Vector3(1f, 0f, 0f),
                new Vector3(2f, 0f, 0f),
                new Vector3(3f, 0f, 0f),
                new Vector3(4f, 0f, 0f)
            };
        }

        // Point on the curve for a specific ratio of the curve
        public Vector3 GetPoint (float t) {
            int i = CurveStart(ref t);
            return transform.TransformPoint(
                Bezier.GetPoint(
                    points[i], points[i + 1], points[i + 2], points[i + 3], t
                )
            );
        }

        // Tangent to the curve for a specific ratio to the curve
        public Vector3 GetVelocity (float t) {
            int i = CurveStart(ref t);
            return transform.TransformPoint(Bezier.GetFirstDerivative(
                points[i], points[i + 1], points[i + 2], points[i + 3], t
            )) - transform.position;
        }

        // t from 0 to 1 runs over all the curves: gives the first point of the curve that t falls
        // in, and t along that curve (t = 1 is the last curve's end)
        int CurveStart (ref float t) {
            if (t >= 1f) {
                t = 1f;
                return points.Length - 4;
            }
            t = Mathf.Clamp01(t) * CurveCount;
            int curve = (int)t;
            t -= curve;
            return curve * 3;
        }

        // Direction of the curve for a specific ratio to the curve
        public Vector3 GetDirection (float t) {
            return GetVelocity(t).normalized;
        }

        // Adds an extra curve to the curve
        public void AddCurve () {
            // The last point is read before the resize. Vector3 is a struct, so later edits change
            // only this copy.
            Vector3 point = points[points.Length - 1];
            System.Array.Resize(ref points, points.Length + 3);
            point.x += 1f;
            // The new points are spaced one unit apart along x. A last point of (4,0,0) gives
            // (5,0,0), (6,0,0) and (7,0,0).
            points[points.Length - 3] = point;
            point.x += 1f;
            points[points.Length - 2] = point;
            point.x += 1f;
            points[points.Length - 1] = point;
        }
    }
}
