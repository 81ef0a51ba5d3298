/*
 * Moves the object through the path waypoints in order at a fixed speed without using the NavMesh,
 * only while enableMove is set. At the last waypoint it stops walking and calls
 * Level18Manager.NPCReachAtTarget.
 */
using UnityEngine;

public class MoveAtPath : MonoBehaviour {

    public bool enableMove;
    public Transform[] path;
    int index = 0;
    public float speed;
    Animator animator;

	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();	
	}
	
	// Update is called once per frame
	void Update () {
        if (enableMove)
        {
            
            animator.SetBool("Walk", true);
            transform.position = Vector3.MoveTowards(transform.position, path[index].position, (speed) * Time.deltaTime);
            // A squared distance below 0.1 means the object is within about 0.32 units, and it
            // moves on to the next waypoint.
            if ((transform.position - path[index].position).sqrMagnitude < .1f)
            {
                index++;
                if (index >= path.Length)
                {
                    animator.SetBool("Walk", false);
                    enableMove = false;
                    FindObjectOfType<Level18Manager>().NPCReachAtTarget();
                }
            }
        }
    }
}
