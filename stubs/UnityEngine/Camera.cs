// Stand-in for Unity's engine (Camera): not Unity's code, written from the game's calls.
// Nothing is rendered. A camera is a plain pinhole looking along its transform's forward axis, with a
// vertical field of view, over a screen of Screen.width x Screen.height pixels.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;

        /// <summary>The first enabled camera, on an active object, whose object is tagged "MainCamera".</summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); }
        }

        public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }
        float TanHalf { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        /// <summary>The direction, in the camera's own space, through a viewport point (0..1 each way).</summary>
        Vector3 LocalDirection(float vx, float vy)
        {
            return new Vector3((vx * 2f - 1f) * TanHalf * aspect, (vy * 2f - 1f) * TanHalf, 1f);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            if (Mathf.Abs(p.z) < 1e-6f) return new Vector3(0.5f, 0.5f, p.z);
            float x = p.x / (p.z * TanHalf * aspect), y = p.y / (p.z * TanHalf);
            return new Vector3((x + 1f) * 0.5f, (y + 1f) * 0.5f, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        /// <summary>z is the distance in front of the camera, along its forward axis.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * (LocalDirection(position.x, position.y) * position.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewport(position));
        }
        /// <summary>The ray from the near plane through a screen pixel (z is ignored).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 v = ScreenToViewport(position);
            Vector3 dir = transform.rotation * LocalDirection(v.x, v.y);
            return new Ray(transform.position + dir * nearClipPlane, dir);
        }

        static Vector3 ScreenToViewport(Vector3 p)
        {
            return new Vector3(Screen.width > 0 ? p.x / Screen.width : 0f, Screen.height > 0 ? p.y / Screen.height : 0f, p.z);
        }
    }
}
