// Stand-in for Unity's engine (WheelCollider): not Unity's code, written from the game's calls.
// State only: the torque and the steering angle are kept; the wheel does not drive its body.
namespace UnityEngine
{
    public class WheelCollider : Collider
    {
        public float motorTorque { get; set; }
        public float steerAngle { get; set; }
    }
}
