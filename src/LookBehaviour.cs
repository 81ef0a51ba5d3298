/*
 * Turns a character's head toward the player through animator IK after LookTowardsPlayer is
 * called, and stops when the player leaves its trigger.
 */
using UnityEngine;

public class LookBehaviour : MonoBehaviour
{
    // Start is called before the first frame update
    public bool look;
    public Transform target;
    private Animator animator;
    private int randomlook;
    
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Runs only when IK pass is enabled on the animator layer. It looks at half weight toward a
    /// point 2 units above the target's origin.
    /// </summary>
    private void OnAnimatorIK(int layer)
    {

        if (look)
        {

            animator.SetLookAtWeight(0.5f);
                animator.SetLookAtPosition(target.position + new Vector3(0, 2, 0));

        }
    }

    public void LookTowardsPlayer()
    {
        look = true;
        
        // If the character is bullied then dont talk
        if (!GetComponent<AnimalBehaviour>().isBully )
        {
            GetComponent<AnimalBehaviour>().Talk();
        }
        
        
        target = GameObject.FindWithTag("Player").transform;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            look = false;
            target = null;
        }
    }
}
