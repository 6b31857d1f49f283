/*
 * Stand-in for Unity's physics, kept plain: every collider is an axis-aligned box (rotation and
 * scale are ignored). CharacterController.Move and non-kinematic rigidbodies move one axis at a
 * time and stop on solid colliders; triggers report enter, stay and exit each fixed step; queries
 * test the active colliders and honour layer masks and the layer matrix.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 center;

        internal virtual Vector3 Size { get { return Vector3.one; } }
        internal Vector3 Min { get { return transform.position + center - Size / 2f; } }
        internal Vector3 Max { get { return transform.position + center + Size / 2f; } }
        internal bool Live { get { return enabled && gameObject.activeInHierarchy; } }

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Size { get { return size; } }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class ControllerColliderHit
    {
        public CharacterController controller;
        public Collider collider;
        public Vector3 moveDirection;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class CharacterController : Collider
    {
        public float height = 2f, radius = 0.5f;
        [NonSerialized] public bool isGrounded;
        [NonSerialized] public Vector3 velocity;

        internal override Vector3 Size { get { return new Vector3(radius * 2f, height, radius * 2f); } }

        public CollisionFlags Move(Vector3 motion)
        {
            var start = transform.position;
            var hits = new List<Collider>();
            var flags = Physics.Sweep(this, motion, hits);
            isGrounded = (flags & CollisionFlags.Below) != 0;
            if (Time.deltaTime > 0f) velocity = (transform.position - start) / Time.deltaTime;
            foreach (var hit in hits.Distinct())
                SendMessage("OnControllerColliderHit", new ControllerColliderHit { controller = this, collider = hit, moveDirection = motion.normalized });
            return flags;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
    }

    public static class Physics
    {
        const float Skin = 1e-4f;
        static readonly bool[,] ignored = new bool[32, 32];
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
        }

        internal static void Reset()
        {
            Array.Clear(ignored, 0, ignored.Length);
            contacts.Clear();
            touching.Clear();
        }

        static IEnumerable<Collider> Colliders(int layerMask)
        {
            return Engine.LiveObjects.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);
        }

        /// <summary>The boxes overlap by more than skin; a negative skin also takes boxes that nearly touch.</summary>
        static bool Overlap(Vector3 aMin, Vector3 aMax, Collider b, float skin = Skin)
        {
            Vector3 bMin = b.Min, bMax = b.Max;
            return aMin.x < bMax.x - skin && aMax.x > bMin.x + skin && aMin.y < bMax.y - skin && aMax.y > bMin.y + skin
                && aMin.z < bMax.z - skin && aMax.z > bMin.z + skin;
        }

        /// <summary>One of the two objects is the other or lies under it, as a body and its own parts do.</summary>
        static bool Related(Component a, Component b)
        {
            for (var t = a.transform; t != null; t = t.parent) if (t == b.transform) return true;
            for (var t = b.transform; t != null; t = t.parent) if (t == a.transform) return true;
            return false;
        }

        static bool Blocks(Collider mover, Collider other)
        {
            return !other.isTrigger && !Related(mover, other) && !ignored[mover.gameObject.layer, other.gameObject.layer];
        }

        /// <summary>Moves the collider's object axis by axis, stopping it on solid colliders.</summary>
        internal static CollisionFlags Sweep(Collider mover, Vector3 motion, List<Collider> hits)
        {
            var flags = CollisionFlags.None;
            var solids = Colliders(-1).Where(c => Blocks(mover, c)).ToArray();
            var pos = mover.transform.position;
            var half = mover.Size / 2f;
            for (int axis = 0; axis < 3; axis++)
            {
                float d = motion[axis];
                if (d == 0f) continue;
                pos[axis] += d;
                foreach (var s in solids)
                {
                    if (!Overlap(pos + mover.center - half, pos + mover.center + half, s)) continue;
                    pos[axis] = d > 0f ? s.Min[axis] - half[axis] - mover.center[axis] : s.Max[axis] + half[axis] - mover.center[axis];
                    hits.Add(s);
                    flags |= axis != 1 ? CollisionFlags.Sides : d < 0f ? CollisionFlags.Below : CollisionFlags.Above;
                }
            }
            mover.transform.position = pos;
            return flags;
        }

        /// <summary>One fixed step: bodies move by their velocity, then triggers report.</summary>
        internal static void Simulate()
        {
            foreach (var body in Engine.LiveObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToArray())
            {
                var own = body.GetComponent<Collider>();
                if (body.isKinematic || own == null || !own.Live) continue;
                var hits = new List<Collider>();
                // No gravity acts here: a body moves only by the velocity it is given. In Unity a
                // Rigidbody falls by default, because useGravity starts true.
                var flags = Sweep(own, body.velocity * Time.fixedDeltaTime, hits);
                if ((flags & (CollisionFlags.Below | CollisionFlags.Above)) != 0) body.velocity = new Vector3(body.velocity.x, 0f, body.velocity.z);
                if ((flags & CollisionFlags.Sides) != 0) body.velocity = new Vector3(0f, body.velocity.y, 0f);
                foreach (var s in touching.Where(p => p.Item1 == own && !hits.Contains(p.Item2) && !Overlap(own.Min, own.Max, p.Item2, -0.01f)).ToArray()) touching.Remove(s);
                foreach (var hit in hits.Distinct())
                    if (touching.Add((own, hit)))
                    {
                        // Only OnCollisionEnter is sent. Unity also sends OnCollisionStay and
                        // OnCollisionExit, which never arrive from this stub.
                        body.SendMessage("OnCollisionEnter", new Collision { collider = hit });
                        hit.SendMessage("OnCollisionEnter", new Collision { collider = own });
                    }
            }

            var all = Colliders(-1).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Trigger pairs are reported here whether or not either object has a
                    // Rigidbody. Unity sends trigger messages only when at least one of the two
                    // has a Rigidbody or a CharacterController.
                    if ((a.isTrigger || b.isTrigger) && !ignored[a.gameObject.layer, b.gameObject.layer] && !Related(a, b) && Overlap(a.Min, a.Max, b))
                        now.Add((a, b));
                }
            foreach (var pair in now) Report(pair, contacts.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToArray()) Report(pair, "OnTriggerExit");
            contacts = now;
        }

        static void Report((Collider, Collider) pair, string message)
        {
            var (a, b) = pair;
            if (!a || !b) return;
            Send(a, b, message);
            Send(b, a, message);
        }

        static void Send(Collider self, Collider other, string message)
        {
            if (!self || !other) return;
            self.SendMessage(message, other);
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) body.SendMessage(message, other);
        }

        /// <summary>
        /// The default mask here is every layer, so the Ignore Raycast layer is hit too. Unity's
        /// default, Physics.DefaultRaycastLayers, leaves that layer out.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            bool found = false;
            foreach (var c in Colliders(layerMask))
            {
                Vector3 min = c.Min, max = c.Max;
                float near = 0f, far = maxDistance;
                int hitAxis = -1;
                bool inside = true;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    float o = ray.origin[axis], d = ray.direction[axis];
                    if (o < min[axis] || o > max[axis]) inside = false;
                    if (Mathf.Abs(d) < 1e-8f)
                    {
                        if (o < min[axis] || o > max[axis]) far = -1f;
                        continue;
                    }
                    float t1 = (min[axis] - o) / d, t2 = (max[axis] - o) / d;
                    if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                    if (t1 > near) { near = t1; hitAxis = axis; }
                    far = Mathf.Min(far, t2);
                }
                // A ray that starts inside a collider does not hit it.
                if (inside || near > far || hitAxis < 0 || near >= hitInfo.distance) continue;
                var normal = Vector3.zero;
                normal[hitAxis] = -Mathf.Sign(ray.direction[hitAxis]);
                hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, distance = near, collider = c, normal = normal };
                found = true;
            }
            return found;
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = -1)
        {
            // orientation is ignored, so the query box is always axis-aligned. Unity rotates the
            // query box by it.
            return Colliders(layerMask).Where(c => Overlap(center - halfExtents, center + halfExtents, c)).ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
        {
            return Colliders(layerMask).Where(c =>
            {
                Vector3 min = c.Min, max = c.Max;
                var closest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                return (closest - position).sqrMagnitude <= radius * radius;
            }).ToArray();
        }
    }
}
