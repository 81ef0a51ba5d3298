using UnityEngine;

/// <summary>
/// Throws the player's snowball. PlayerThrowSnowBall (the throw animation's event, forwarded by
/// HandPosition) spawns snowBall at throwPoint and launches it along throwPoint's facing.
/// </summary>
public class PlayerSnowBall : MonoBehaviour
{
    public GameObject snowBall;
    public Transform throwPoint;
    public float force = 10f;

    public void PlayerThrowSnowBall()
    {
        if (!snowBall)
        {
            return;
        }
        Transform from = throwPoint ? throwPoint : transform;
        GameObject ball = Instantiate(snowBall, from.position, from.rotation);
        ball.SetActive(true);
        Rigidbody rb = ball.GetComponent<Rigidbody>();
        if (rb)
        {
            rb.isKinematic = false;
            rb.AddForce(from.forward * force, ForceMode.Impulse);
        }
    }
}
