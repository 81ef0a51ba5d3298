// Stand-in for Unity's engine (WheelCollider): not Unity's code, written from the game's calls.
// Plain: on each fixed step a wheel drives the Rigidbody it belongs to. Its motor torque pushes the body
// along the body's forward axis (force = torque / radius); a steered wheel turns the body about its up
// axis as a bicycle would (yaw rate = forward speed * tan(steer angle) / wheelbase, the wheelbase being
// twice the wheel's distance from the body's centre along the forward axis), the steered wheels sharing
// the turn; the tyres grip, so the body keeps no sideways speed.
using System.Linq;

namespace UnityEngine
{
    public class WheelCollider : Collider
    {
        public float motorTorque { get; set; }
        public float steerAngle { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override void EngineFixedUpdate(float dt)
        {
            Rigidbody body = attachedRigidbody;
            if (body == null || body.isKinematic || !Active) return;
            Transform car = body.transform;
            body.AddForce(car.forward * motorTorque / radius);
            float speed = Vector3.Dot(body.velocity, car.forward);
            float wheelbase = 2f * Mathf.Abs(car.InverseTransformPoint(transform.position).z);
            if (steerAngle != 0f && wheelbase > 0f)
            {
                int steered = body.GetComponentsInChildren<WheelCollider>().Count(w => w.steerAngle != 0f);
                car.Rotate(0f, speed * Mathf.Tan(steerAngle * Mathf.Deg2Rad) / wheelbase * Mathf.Rad2Deg * dt / steered, 0f);
            }
            body.velocity = car.forward * speed + car.up * Vector3.Dot(body.velocity, car.up);
        }
    }
}
