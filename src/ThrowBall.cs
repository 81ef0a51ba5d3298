/*
 * Throw starts PlayTask's throw, and one second later applyforce unparents the ball and pushes it
 * toward Direction; the second throwActive check means repeated calls still throw once.
 */
using UnityEngine;

public class ThrowBall : MonoBehaviour
{
    public float Force;
    public Transform Direction;
    public bool throwActive;

    public void Throw()
    {
        if (!throwActive)
        {
            FindObjectOfType<PlayTask>().ThrowBall();
            Invoke("applyforce", 1f);
        }
    }

    void applyforce()
    {
        if (!throwActive)
        {
            throwActive = true;
            gameObject.transform.SetParent(null);
            GetComponent<Rigidbody>().isKinematic = false;
            // The impulse grows with distance: a ball 2 units from Direction with Force 3 gets an
            // impulse of 6.
            GetComponent<Rigidbody>().AddForce((Direction.position - transform.position) * Force, ForceMode.Impulse);
        }
    }
}
