using UnityEngine;

/// <summary>
/// A bus wheel: once move is set it spins about its local x axis at speed degrees per second.
/// </summary>
public class WheelRotate : MonoBehaviour
{
    public bool move;
    public float speed = 360f;

    void Update()
    {
        if (move)
        {
            transform.Rotate(Vector3.right * speed * Time.deltaTime);
        }
    }
}
