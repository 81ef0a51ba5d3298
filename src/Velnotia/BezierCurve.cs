using UnityEngine;

namespace Velnotia
{
    public class BezierCurve : MonoBehaviour {

        /// <summary>
        /// Local-space control points. Every method reads indexes 0 to 3, so at least four points
        /// are required.
        /// </summary>
        public Vector3[] points;

        // Initialize the curve
        public void Reset () {
            // Unity also calls Reset when the component is added or reset in the inspector.
            points = new Vector3[] {
                new Vector3(1f, 0f, 0f),
                new Vector3(2f, 0f, 0f),
                new Vector3(3f, 0f, 0f),
                new Vector3(4f, 0f, 0f)
            };
        }

        /// <summary>
        /// Stays in local space, unlike GetPoint, which converts to world space.
        /// </summary>
        public Vector3 GetLocalPoint (float t) 
        {
            return Bezier.GetPoint(points[0], points[1], points[2], points[3], t);
        }

        // Point on the curve for a specific ratio of the curve
        public Vector3 GetPoint (float t)
        {
            return transform.TransformPoint(Bezier.GetPoint(points[0], points[1], points[2], points[3], t));
        }

        // Tangent to the curve
        public Vector3 GetVelocity (float t)
        {
            // Subtracting transform.position removes translation, so rotation and scale still
            // apply to the tangent.
            return
                transform.TransformPoint(Bezier.GetFirstDerivative(points[0], points[1], points[2], points[3], t)) -
                transform.position;
        }

        // Direction of the curve for a specific ratio to the curve
        public Vector3 GetDirection (float t) {
            return GetVelocity(t).normalized;
        }

        // Get a control point in world space
        public Vector3 GetPointInWorld (int index) {
            return transform.TransformPoint(points[index]);
        }

        // Draw the curve
        void OnDrawGizmos () 
        {
            // Twenty straight segments approximate the curve in the scene view.
            int DIVISIONS = 20;
            Gizmos.color = Color.cyan;
            Vector3 p0 = GetPoint(0);
            for (int i = 1; i <= DIVISIONS; i++) 
            {
                Vector3 p1 = GetPoint(i / (float)DIVISIONS);
                Gizmos.DrawLine(p0, p1);
                p0 = p1;
            }
        }
    }
}
