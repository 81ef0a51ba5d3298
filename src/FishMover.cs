using UnityEngine;

/// <summary>
/// Moves a fish in a loop through movePoints by physics and swaps it for a captured copy when the
/// hook touches it.
/// </summary>
public class FishMover : MonoBehaviour {

    public Transform[] movePoints;

    public GameObject capturedFish;

    public bool moveFish = true;
    public float fishMaxMoveSpeed = 0.1f;
    public float fishMinMoveSpeed = 0.05f;
    public float toleranceDistance = 1f;
    Vector3 fishStartPos;
    float fishMoveSpeed;
    int targetIndex;
    private Rigidbody rb;
    void Start () {
        rb = GetComponent<Rigidbody>();
        fishStartPos = transform.position;
        // The speed is a distance per physics step, picked once per swim between the min and max
        // values.
        fishMoveSpeed = UnityEngine.Random.Range(fishMinMoveSpeed, fishMaxMoveSpeed);
    }
	
	// Update is called once per frame
	void Update () {
        //fish moves between different points in an array
        if (moveFish)
        {
            // toleranceDistance must be larger than the per-step speed; otherwise the fish can
            // overshoot a point and circle it.
            if (Vector3.Distance(transform.position, movePoints[targetIndex].position) < toleranceDistance)
            {
                targetIndex++;
                // Wraps back to the first point so the path repeats forever. An empty movePoints
                // array would throw on the index above.
                if (targetIndex >= movePoints.Length)
                {
                    targetIndex = 0;
                }
            }
            transform.LookAt(movePoints[targetIndex]);
            
        }
    }
    private void FixedUpdate()
    {
        if (moveFish)
        {
            rb.MovePosition(transform.position + transform.forward * fishMoveSpeed);
        }
    }
    //instantiates a dead fish and plays its position and rotation as that of fish
    public void CaptureFish(Transform hook)
    {
        // The copy is parented to the hook so it rides back with it, and it becomes the hook's
        // child 1 that FishingController counts.
        GameObject fishCopy = Instantiate(capturedFish, transform.position, transform.rotation);
        fishCopy.transform.parent = hook;
        fishCopy.transform.localPosition = new Vector3(0, -0.1f, -0.7f);
        fishCopy.transform.localEulerAngles = new Vector3(180, 180, 180);
        moveFish = false;
        // The live fish jumps back to its spawn point and waits five seconds, so the same fish
        // cannot be hooked again right away.
        transform.position = fishStartPos;
        Invoke("ResetFish",5);
    }
    //resets the fish to its start position and starts moving again
    public void ResetFish()
    {
        moveFish = true;
        targetIndex = 0;
        fishMoveSpeed = UnityEngine.Random.Range(fishMinMoveSpeed, fishMaxMoveSpeed);
    }
}
