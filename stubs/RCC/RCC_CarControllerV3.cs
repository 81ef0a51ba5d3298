// Stand-in for the Realistic Car Controller's car (RCC_CarControllerV3): not its code, written from
// the game's calls. It keeps whether the player may drive the car, and reports the speed of the car's
// Rigidbody in km/h.
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class RCC_CarControllerV3 : MonoBehaviour
{
    /// <summary>Whether the player's input drives this car (set when the player gets in or out).</summary>
    public bool canControl = true;

    /// <summary>The car's speed in km/h, from its Rigidbody's velocity.</summary>
    public float speed
    {
        get
        {
            Rigidbody body = GetComponent<Rigidbody>();
            return body != null ? body.velocity.magnitude * 3.6f : 0f;
        }
    }
}
