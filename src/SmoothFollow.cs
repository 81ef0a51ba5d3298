using UnityEngine;

/// <summary>
/// Third-person camera: stays distance behind and height above its target, turning and rising with
/// damping, and looks at a point TargetDistance above the target. LerpDistance is how fast it closes
/// in on that place. Free leaves the camera where it is.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 3f;
    public float height = 1.5f;
    public float heightDamping = 2f;
    public float rotationDamping = 3f;
    public float LerpDistance = 5f;
    public float TargetDistance = 1f;
    public bool Free;
    public ProtectFromWall protectFromWall;

    void Awake()
    {
        if (!protectFromWall)
        {
            protectFromWall = GetComponent<ProtectFromWall>();
        }
    }

    void LateUpdate()
    {
        if (!target || Free)
        {
            return;
        }
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
        float currentRotationAngle = Mathf.LerpAngle(transform.eulerAngles.y, wantedRotationAngle, rotationDamping * Time.deltaTime);
        if (rotationDamping <= 0f)
        {
            currentRotationAngle = wantedRotationAngle;
        }
        float currentHeight = Mathf.Lerp(transform.position.y, wantedHeight, heightDamping * Time.deltaTime);
        Vector3 wanted = target.position - Quaternion.Euler(0, currentRotationAngle, 0) * Vector3.forward * distance;
        Vector3 next = Vector3.Lerp(transform.position, wanted, LerpDistance * Time.deltaTime);
        next.y = currentHeight;
        transform.position = next;
        transform.LookAt(target.position + Vector3.up * TargetDistance);
        if (protectFromWall && protectFromWall.enabled)
        {
            protectFromWall.Protect(target.position + Vector3.up * TargetDistance);
        }
    }
}
