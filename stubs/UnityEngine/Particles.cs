// Stand-in for Unity's engine (ParticleSystem): not Unity's code, written from the game's calls.
// No particle is simulated. A system keeps whether it plays; while it plays with its collision module
// on and sending collision messages, each fixed step sends OnParticleCollision(its GameObject) to the
// behaviours of every solid collider in front of it: within Range units along its forward axis and
// inside a cone of ConeAngle degrees around it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        /// <summary>How far the particles reach, in units.</summary>
        internal const float Range = 10f;
        /// <summary>The full opening of the cone the particles fly in, in degrees.</summary>
        internal const float ConeAngle = 30f;

        bool playing, awakePending, collisionOn, collisionMessages;
        float elapsed;

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public bool loop { get { return system.loop; } set { system.loop = value; } }
            public float duration { get { return system.durationValue; } set { system.durationValue = Mathf.Max(0.05f, value); } }
            public bool playOnAwake { get { return system.playOnAwake; } set { system.playOnAwake = value; } }
        }

        public struct CollisionModule
        {
            readonly ParticleSystem system;
            internal CollisionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get { return system.collisionOn; } set { system.collisionOn = value; } }
            public bool sendCollisionMessages { get { return system.collisionMessages; } set { system.collisionMessages = value; } }
        }

        float durationValue = 5f;
        public MainModule main { get { return new MainModule(this); } }
        public CollisionModule collision { get { return new CollisionModule(this); } }

        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public Color startColor { get; set; } = Color.white;
        /// <summary>True from Play until Stop, or until a system that does not loop has run its duration.</summary>
        public bool isPlaying { get { return playing; } }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren)) { ps.awakePending = false; if (!ps.playing) { ps.playing = true; ps.elapsed = 0f; } }
        }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren)) { ps.awakePending = false; ps.playing = false; ps.elapsed = 0f; }
        }

        IEnumerable<ParticleSystem> Systems(bool withChildren)
        {
            if (!withChildren || gameObject == null) return new[] { this };
            var list = new List<ParticleSystem> { this };
            foreach (ParticleSystem ps in gameObject.GetComponentsInChildren<ParticleSystem>()) if (ps != this) list.Add(ps);
            return list;
        }

        // A system set to play on awake starts with the first frame after its object becomes active.
        internal override void DoEnable() { awakePending = true; }
        internal override void DoDisable() { awakePending = false; playing = false; elapsed = 0f; }

        void StartIfAwake()
        {
            if (!awakePending) return;
            awakePending = false;
            if (playOnAwake) Play(false);
        }

        internal override void EngineUpdate(float dt)
        {
            StartIfAwake();
            if (!playing) return;
            elapsed += dt;
            if (!loop && elapsed >= durationValue) { playing = false; elapsed = 0f; }
        }

        internal override void EngineFixedUpdate(float dt)
        {
            StartIfAwake();
            if (!playing || !collisionOn || !collisionMessages) return;
            var hit = new List<GameObject>();
            foreach (Collider c in Physics.All())
            {
                GameObject other = c.gameObject;
                if (c.isTrigger || hit.Contains(other) || other.transform.IsChildOf(transform)) continue;
                if (InFront(c.bounds)) hit.Add(other);
            }
            foreach (GameObject other in hit)
                if (!other.destroyed && Live) other.SendMessage("OnParticleCollision", gameObject, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>Whether the box meets the cone in front of the system; a box around the system itself
        /// (such as the body holding it) does not count.</summary>
        internal bool InFront(Bounds b)
        {
            Vector3 origin = transform.position, forward = transform.forward;
            if (b.Contains(origin)) return false;
            float slope = Mathf.Tan(ConeAngle * 0.5f * Mathf.Deg2Rad);
            for (float t = 0.1f; t <= Range; t += 0.1f)
            {
                Vector3 p = origin + forward * t;
                if ((b.ClosestPoint(p) - p).magnitude <= t * slope) return true;
            }
            return false;
        }
    }
}
