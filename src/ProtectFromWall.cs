using UnityEngine;

/// <summary>
/// Keeps the follow camera out of walls: when a solid collider stands between the point the camera
/// looks at and the camera, the camera moves in front of it. With enableYaxis off only x and z are
/// moved, so the camera keeps its height.
/// </summary>
public class ProtectFromWall : MonoBehaviour
{
    public bool enableYaxis = true;
    public float wallOffset = 0.05f;

    public void Protect(Vector3 lookAt)
    {
        Vector3 toCamera = transform.position - lookAt;
        RaycastHit hit;
        if (!Physics.Raycast(lookAt, toCamera, out hit, toCamera.magnitude) || hit.collider.isTrigger || hit.transform.root.CompareTag("Player"))
        {
            return;
        }
        Vector3 safe = hit.point - toCamera.normalized * wallOffset;
        transform.position = enableYaxis ? safe : new Vector3(safe.x, transform.position.y, safe.z);
    }
}
