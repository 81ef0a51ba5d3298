/*
 * Moves Target one time-step along a quadratic Bézier curve through start, mid and end on each
 * gizmo pass, and wraps t back to 0 once it passes 1.
 */
using UnityEngine;

public class BuizerCurve : MonoBehaviour {
    public Transform start, mid, end;

    public GameObject Target;
    float t;

    private void OnDrawGizmos()
    {

        if (start && mid && end)
        {
            if (t > 1)
            {
                t = 0;
            }

            
            Vector3 prev = start.position;
            t += Time.deltaTime;
            Vector3 p1 = Vector3.Lerp(start.position, mid.position, t);
            Vector3 p2 = Vector3.Lerp(mid.position, end.position, t);
            // A lerp of two lerps gives the curve point; at t = 0.5 this is ¼ start + ½ mid + ¼
            // end.
            Vector3 p3 = Vector3.Lerp(p1,p2,t);
            Gizmos.DrawLine(prev, p3);
            prev = p3;
            Target.transform.position = p3;
            
        }
    }
}
