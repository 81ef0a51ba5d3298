using UnityEngine;

/// <summary>
/// Moves the player into or out of a car seat: from P1 (or where it stands) to P2 (if set) over
/// moveTime seconds, scaling it to targetScale and, with useDirection, turning it to
/// LookDirection's facing. When the motion ends it calls onComplete. Disabling the component
/// halts the motion.
/// </summary>
public class CUSTOMIK : MonoBehaviour
{
    public delegate void OnComplete();

    public Transform P1;
    public Transform P2;
    public Transform LookDirection;
    public bool useDirection;
    /// <summary>
    /// True while the motion goes into the seat, false when it comes out.
    /// </summary>
    public bool sitInCar;
    public float targetScale = 1f;
    public float moveTime = 1f;
    public OnComplete onComplete;

    bool moving;
    float elapsed;
    Vector3 startPosition;
    Vector3 startScale;
    Quaternion startRotation;

    /// <summary>
    /// Starts the motion from P1 and adds callback to what runs once the player reaches P2.
    /// </summary>
    public void SitInCar(OnComplete callback)
    {
        onComplete += callback;
        elapsed = 0f;
        startScale = transform.localScale;
        startRotation = transform.rotation;
        if (P1)
        {
            transform.position = P1.position;
        }
        startPosition = transform.position;
        moving = true;
    }

    void Update()
    {
        if (!moving)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float t = moveTime > 0f ? Mathf.Clamp01(elapsed / moveTime) : 1f;

        if (P2)
        {
            transform.position = Vector3.Lerp(startPosition, P2.position, t);
        }
        transform.localScale = Vector3.Lerp(startScale, Vector3.one * targetScale, t);
        if (useDirection && LookDirection)
        {
            transform.rotation = Quaternion.Slerp(startRotation, LookDirection.rotation, t);
        }

        if (t >= 1f)
        {
            moving = false;
            // Cleared before it runs, so a callback that starts the next motion is not run again
            // when that motion ends.
            OnComplete callback = onComplete;
            onComplete = null;
            if (callback != null)
            {
                callback();
            }
        }
    }
}
