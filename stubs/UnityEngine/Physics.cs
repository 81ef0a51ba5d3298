// Stand-in for Unity's engine (physics): not Unity's code, written from the game's calls.
// Plain physics: colliders are world-space boxes; each fixed step sends trigger messages for pairs where
// one is a trigger and OnCollisionEnter for solid pairs where one has a Rigidbody; rays and sphere casts
// test the same boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider?.transform; } }
        public Rigidbody rigidbody { get { return collider?.attachedRigidbody; } }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public ContactPoint[] contacts { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
    }

    public class Collider : Component
    {
        internal bool enabledValue = true;
        public bool enabled { get { return enabledValue; } set { enabledValue = value; } }
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }
        internal bool Active { get { return enabledValue && !destroyed && gameObject.activeInHierarchy; } }
        /// <summary>The world-space box around the collider.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(transform.lossyScale, LocalSize);
                s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
                Vector3 c = transform.TransformPoint(LocalCenter);
                // the box of a rotated box
                Quaternion r = transform.rotation;
                Vector3 ax = r * new Vector3(s.x, 0, 0), ay = r * new Vector3(0, s.y, 0), az = r * new Vector3(0, 0, s.z);
                var size = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
                    Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
                return new Bounds(c, size);
            }
        }
        public Vector3 ClosestPoint(Vector3 position) { return bounds.ClosestPoint(position); }
        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default(RaycastHit);
            if (!bounds.IntersectRay(ray, out float d) || d > maxDistance) return false;
            // The normal here is always the reverse of the ray's direction, not the face that was
            // struck as in Unity; the distance and point come from the world box.
            hit = new RaycastHit { collider = this, distance = d, point = ray.GetPoint(d), normal = -ray.direction };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return Vector3.one * radius * 2f; } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize
        {
            get
            {
                var s = Vector3.one * radius * 2f;
                s[direction] = Mathf.Max(height, radius * 2f);
                return s;
            }
        }
    }

    /// <summary>
    /// A MeshCollider here is a unit box at its transform, scaled by it, whatever mesh the object
    /// has; Unity tests against the mesh itself.
    /// </summary>
    public class MeshCollider : Collider
    {
    }

    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    /// <summary>Moves by Move(); downward motion stops on the top of a solid collider below it.</summary>
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; } = new Vector3(0, 1, 0);
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float stepOffset { get; set; } = 0.3f;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return new Vector3(radius * 2f, height, radius * 2f); } }

        /// <summary>
        /// Only motion with no upward part meets colliders here. Sideways and upward motion pass
        /// straight through solids, and the result is only Below or None. Unity slides the
        /// controller along solids and can report Sides and Above.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            if (!Active) return CollisionFlags.None;
            Vector3 start = transform.position;
            Vector3 target = start + motion;
            isGrounded = false;
            float bottom = bounds.min.y - start.y;
            if (motion.y <= 0)
            {
                float feet = start.y + bottom;
                foreach (Collider c in Physics.Solids())
                {
                    if (c == this || c.transform.IsChildOf(transform)) continue;
                    Bounds b = c.bounds;
                    Vector3 t = target;
                    if (t.x < b.min.x || t.x > b.max.x || t.z < b.min.z || t.z > b.max.z) continue;
                    float top = b.max.y;
                    if (top <= feet + stepOffset + 1e-4f && top >= t.y + bottom - 1e-4f)
                    {
                        target.y = top - bottom;
                        isGrounded = true;
                    }
                }
            }
            transform.position = target;
            velocity = Time.deltaTime > 0 ? (target - start) / Time.deltaTime : Vector3.zero;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

    /// <summary>Velocity, forces and gravity integrated on the fixed step; a body resting on a solid
    /// collider stops falling.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        Vector3 force;

        public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
        public void AddForce(Vector3 f, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: force += f / mass; break;
                case ForceMode.Acceleration: force += f; break;
                case ForceMode.Impulse: velocity += f / mass; break;
                case ForceMode.VelocityChange: velocity += f; break;
            }
        }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
        /// <summary>
        /// The transform is set at once here; Unity applies MovePosition during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }

        internal override void EngineFixedUpdate(float dt)
        {
            if (isKinematic) { force = Vector3.zero; return; }
            Vector3 acc = force + (useGravity ? Physics.gravity : Vector3.zero);
            force = Vector3.zero;
            velocity = (velocity + acc * dt) * Mathf.Max(0f, 1f - drag * dt);
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity = new Vector3(0, velocity.y, velocity.z);
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity = new Vector3(velocity.x, 0, velocity.z);
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity = new Vector3(velocity.x, velocity.y, 0);
            transform.position += velocity * dt;
            // Any rotation flag stops all turning here, because the test takes the three rotation
            // bits together; Unity freezes only the axes that are named.
            if ((constraints & RigidbodyConstraints.FreezeRotation) == 0 && angularVelocity.sqrMagnitude > 0)
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
            Physics.RestOnGround(this);
        }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        public const int AllLayers = -1;
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly HashSet<(Collider2D, Collider2D)> touching2D = new HashSet<(Collider2D, Collider2D)>();

        internal static List<Collider> All()
        {
            return Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Active).ToList();
        }
        internal static IEnumerable<Collider> Solids() { return All().Where(c => !c.isTrigger); }

        static bool InMask(Collider c, int mask) { return (mask & (1 << c.gameObject.layer)) != 0; }

        /// <summary>One fixed step: trigger and collision messages for the pairs that touch.</summary>
        internal static void Simulate()
        {
            List<Collider> all = All();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    var key = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    // A CharacterController is a body of its own: a collider it touched and then carries keeps meeting it.
                    bool carried = (a is CharacterController || b is CharacterController) && touching.Contains(key);
                    if (a.transform.root == b.transform.root && !carried && a.attachedRigidbody == b.attachedRigidbody) continue;
                    if (!a.bounds.Intersects(b.bounds)) continue;
                    // Trigger messages here need no Rigidbody on either side; Unity sends them
                    // only when at least one of the pair has one.
                    if (a.isTrigger || b.isTrigger)
                    {
                        now.Add(key);
                        string msg = touching.Contains(key) ? "OnTriggerStay" : "OnTriggerEnter";
                        Send(a, msg, b); Send(b, msg, a);
                    }
                    else if (a.attachedRigidbody != null || b.attachedRigidbody != null)
                    {
                        now.Add(key);
                        // Solid pairs here only get messages. Apart from RestOnGround lifting a
                        // falling body, nothing separates them, and OnCollisionStay is never sent.
                        // Unity resolves the contact and sends Stay on each step.
                        if (!touching.Contains(key))
                        {
                            Send(a, "OnCollisionEnter", MakeCollision(b, a));
                            Send(b, "OnCollisionEnter", MakeCollision(a, b));
                        }
                    }
                }
            foreach (var gone in touching.Where(k => !now.Contains(k)).ToList())
            {
                bool trigger = gone.Item1.isTrigger || gone.Item2.isTrigger;
                string msg = trigger ? "OnTriggerExit" : "OnCollisionExit";
                if (Object.IsAlive(gone.Item1) && Object.IsAlive(gone.Item2))
                {
                    Send(gone.Item1, msg, trigger ? (object)gone.Item2 : MakeCollision(gone.Item2, gone.Item1));
                    Send(gone.Item2, msg, trigger ? (object)gone.Item1 : MakeCollision(gone.Item1, gone.Item2));
                }
            }
            touching.Clear();
            touching.UnionWith(now);
            Simulate2D();
        }

        static Collision MakeCollision(Collider other, Collider self)
        {
            Vector3 p = other.ClosestPoint(self.transform.position);
            Vector3 rv = (self.attachedRigidbody?.velocity ?? Vector3.zero) - (other.attachedRigidbody?.velocity ?? Vector3.zero);
            return new Collision { collider = other, contacts = new[] { new ContactPoint { point = p, normal = (self.transform.position - p).normalized } }, relativeVelocity = rv };
        }

        static void Send(Component target, string message, object argument)
        {
            if (!Object.IsAlive(target) || !target.gameObject.activeInHierarchy) return;
            GameObject receiver = target.gameObject;
            foreach (Component c in receiver.components.ToArray())
                if (c is MonoBehaviour mb && mb.Running) Messages.Call(mb, message, argument, true);
            Rigidbody body = (target as Collider)?.attachedRigidbody;
            if (body != null && body.gameObject != receiver)
                foreach (Component c in body.gameObject.components.ToArray())
                    if (c is MonoBehaviour mb && mb.Running) Messages.Call(mb, message, argument, true);
        }

        static void Simulate2D()
        {
            List<Collider2D> all = Engine.AllObjects().SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    // 2D triggers here need no Rigidbody2D, and pairs with no trigger send
                    // nothing; Unity needs a Rigidbody2D in the pair and sends OnCollisionEnter2D
                    // for solid ones.
                    if (!(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
                    var key = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    now.Add(key);
                    string msg = touching2D.Contains(key) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                    Send(a, msg, b); Send(b, msg, a);
                }
            foreach (var gone in touching2D.Where(k => !now.Contains(k)).ToList())
            {
                Send(gone.Item1, "OnTriggerExit2D", gone.Item2);
                Send(gone.Item2, "OnTriggerExit2D", gone.Item1);
            }
            touching2D.Clear();
            touching2D.UnionWith(now);
        }

        internal static void RestOnGround(Rigidbody body)
        {
            Collider own = body.GetComponentInChildren<Collider>();
            if (own == null || own.isTrigger || body.velocity.y > 0) return;
            Bounds mine = own.bounds;
            foreach (Collider c in Solids())
            {
                if (c.attachedRigidbody == body) continue;
                Bounds b = c.bounds;
                if (!mine.Intersects(b) || mine.center.y < b.max.y) continue;
                body.transform.position += new Vector3(0, b.max.y - mine.min.y, 0);
                body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
                return;
            }
        }

        // ---- queries ----
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.MaxValue, AllLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray.origin, ray.direction, out hit, maxDistance, AllLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask); }
        public static bool Raycast(Ray ray, float maxDistance) { return Raycast(ray.origin, ray.direction, out _, maxDistance, AllLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction) { return Raycast(origin, direction, out _, float.MaxValue, AllLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return Raycast(origin, direction, out _, maxDistance, AllLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(origin, direction, out hit, float.MaxValue, AllLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { return Raycast(origin, direction, out hit, maxDistance, AllLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(new Ray(origin, direction), maxDistance, layerMask);
            hit = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.MaxValue, int layerMask = AllLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in All())
                if (InMask(c, layerMask) && c.Raycast(ray, out RaycastHit h, maxDistance)) hits.Add(h);
            return hits.OrderBy(h => h.distance).ToArray();
        }
        /// <summary>Colliders whose boxes are hit by the ray widened by the radius.</summary>
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = float.MaxValue, int layerMask = AllLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in All())
            {
                if (!InMask(c, layerMask)) continue;
                Bounds b = c.bounds;
                b.extents += Vector3.one * radius;
                if (b.IntersectRay(ray, out float d) && d <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = -ray.direction });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            return All().Where(c => InMask(c, layerMask) && (c.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();
        }
    }

    // ---- 2D ----
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        internal virtual Vector2 Size { get { return Vector2.one; } }
        internal Rect WorldRect
        {
            get
            {
                Vector3 s = Vector3.Scale(transform.lossyScale, Size);
                Vector3 c = transform.position + (Vector3)offset;
                return new Rect(c.x - Mathf.Abs(s.x) / 2, c.y - Mathf.Abs(s.y) / 2, Mathf.Abs(s.x), Mathf.Abs(s.y));
            }
        }
        internal bool Overlaps(Collider2D o)
        {
            Rect a = WorldRect, b = o.WorldRect;
            return a.x <= b.x + b.width && b.x <= a.x + a.width && a.y <= b.y + b.height && b.y <= a.y + a.height;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Vector2 Size { get { return size; } }
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    /// <summary>Moves its transform by its velocity on the fixed step (gravity scaled by gravityScale).</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        /// <summary>
        /// gravityScale starts at 0 here, so a new body does not fall; Unity starts it at 1.
        /// </summary>
        public float gravityScale { get; set; }
        public bool isKinematic { get; set; }
        public RigidbodyType2D bodyType { get; set; }
        public float angularVelocity { get; set; }
        public void MovePosition(Vector2 p) { transform.position = new Vector3(p.x, p.y, transform.position.z); }
        /// <summary>
        /// The force is added to velocity as it stands, with no mass or time step; Unity's default
        /// force mode divides by mass and spreads the force over the step.
        /// </summary>
        public void AddForce(Vector2 f) { velocity += f; }
        internal override void EngineFixedUpdate(float dt)
        {
            // Setting bodyType to Kinematic alone still lets the body fall here, since only
            // isKinematic or Static stops it; in Unity the two settings go together.
            if (isKinematic || bodyType == RigidbodyType2D.Static) return;
            velocity += new Vector2(0, Physics.gravity.y * gravityScale * dt);
            transform.position += (Vector3)(velocity * dt);
        }
    }
}
