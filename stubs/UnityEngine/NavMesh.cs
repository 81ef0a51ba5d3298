// Stand-in for Unity's engine (UnityEngine.AI: NavMeshAgent, NavMesh, NavMeshHit): not Unity's code,
// written from the game's calls. The navmesh is not here, so it is everywhere: an agent walks in a
// straight line toward its destination.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; internal set; }
    }

    public static class NavMesh
    {
        /// <summary>The navmesh is everywhere, so the nearest point on it is the point itself.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    /// <summary>Moves its transform in a straight line toward the destination at <c>speed</c>, each frame
    /// after Update, and stops within <c>stoppingDistance</c>. Turns to face where it walks.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool hasPath, stopped;
        Vector3 currentVelocity;

        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public int areaMask { get; set; } = -1;
        /// <summary>Whether the agent turns its transform to face where it walks.</summary>
        public bool updateRotation { get; set; } = true;
        public Vector3 velocity { get { return currentVelocity; } }

        bool Usable(string what)
        {
            if (isActiveAndEnabled) return true;
            Debug.LogError("\"" + what + "\" can only be called on an active agent that has been placed on a NavMesh.");
            return false;
        }

        public bool SetDestination(Vector3 target)
        {
            if (!Usable("SetDestination")) return false;
            this.target = target;
            hasPath = true;
            return true;
        }
        public Vector3 destination
        {
            get { return hasPath ? target : transform.position; }
            set { SetDestination(value); }
        }
        public bool isStopped
        {
            get { return Usable("isStopped") && stopped; }
            set { if (Usable("isStopped")) { stopped = value; if (value) currentVelocity = Vector3.zero; } }
        }
        public void Stop() { isStopped = true; }
        public void Resume() { isStopped = false; }
        /// <summary>Straight-line distance left to the destination; 0 without a path.</summary>
        public float remainingDistance
        {
            get
            {
                if (!Usable("GetRemainingDistance")) return float.PositiveInfinity;
                return hasPath ? Vector3.Distance(transform.position, target) : 0f;
            }
        }
        /// <summary>Puts the agent at the position at once, without a path.</summary>
        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            hasPath = false;
            currentVelocity = Vector3.zero;
            return true;
        }

        internal override void OnDisableInternal()
        {
            hasPath = false;
            currentVelocity = Vector3.zero;
        }

        internal override void EngineUpdate(float dt)
        {
            currentVelocity = Vector3.zero;
            if (!hasPath || stopped || dt <= 0) return;
            Vector3 to = target - transform.position;
            float distance = to.magnitude;
            if (distance <= stoppingDistance || distance < 1e-4f) return;
            float step = Mathf.Min(speed * dt, distance);
            Vector3 direction = to / distance;
            transform.position += direction * step;
            currentVelocity = direction * (step / dt);
            Vector3 flat = new Vector3(direction.x, 0, direction.z);
            if (updateRotation && flat.sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(flat);
        }
    }
}
