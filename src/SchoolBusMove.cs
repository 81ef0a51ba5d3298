using UnityEngine;

/// <summary>
/// The school bus: once BusMove is set it drives forward along its own facing at speed units per
/// second.
/// </summary>
public class SchoolBusMove : MonoBehaviour
{
    public bool BusMove;
    public float speed = 4f;

    void Update()
    {
        if (BusMove)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * speed);
        }
    }
}
