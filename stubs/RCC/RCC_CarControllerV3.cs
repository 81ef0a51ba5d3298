// Stand-in for the Realistic Car Controller's car (RCC_CarControllerV3): not its code, written from
// the game's calls. It keeps whether the player may drive the car, drives the car's Rigidbody from the
// car UI's input while the player may, and reports the speed of the Rigidbody in km/h.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

[RequireComponent(typeof(Rigidbody))]
public class RCC_CarControllerV3 : MonoBehaviour
{
    /// <summary>Whether the player's input drives this car (set when the player gets in or out).</summary>
    public bool canControl = true;
    /// <summary>The speed, in km/h, that the held gas pedal drives the car at.</summary>
    public float maxspeed = 60f;

    /// <summary>The car's speed in km/h, from its Rigidbody's velocity.</summary>
    public float speed
    {
        get
        {
            Rigidbody body = GetComponent<Rigidbody>();
            return body != null ? body.velocity.magnitude * 3.6f : 0f;
        }
    }

    /// <summary>Plainly: while the player may drive and the body is not kinematic, the car UI's gas
    /// pedal (the virtual button "Vertical") moves the car along its facing, forward or in reverse as
    /// the car UI's F/R choice says, and the axis "Horizontal" steers; released, the car stops.</summary>
    void FixedUpdate()
    {
        Rigidbody body = GetComponent<Rigidbody>();
        if (!canControl || body.isKinematic) return;
        float gas = CrossPlatformInputManager.GetButton("Vertical") ? CarDriveUI.driveDirection : 0f;
        transform.Rotate(0f, Input.GetAxis("Horizontal") * gas * 45f * Time.fixedDeltaTime, 0f);
        body.velocity = new Vector3(0f, body.velocity.y, 0f) + transform.forward * gas * maxspeed / 3.6f;
    }
}
