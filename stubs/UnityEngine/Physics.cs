// Stand-in for UnityEngine's physics: Rigidbody, Collider (sphere and box), Collision, FixedJoint
// and Physics (Raycast, OverlapSphere). Plain: bodies fall and drift each frame without pushing one
// another; when two colliders start to overlap the scripts hear OnTriggerEnter or OnCollisionEnter.
using System;
using System.Collections.Generic;

namespace UnityEngine {

    public class Rigidbody : Component {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public float drag;
        public float mass = 1f;
        public bool isKinematic;
        internal Vector3 force;
        internal Vector3 torque;

        // A force over one frame: it becomes velocity (force / mass * dt) in the next step.
        public void AddForce(Vector3 f) {
            force += f;
        }

        public void AddForce(float x, float y, float z) {
            AddForce(new Vector3(x, y, z));
        }

        public void AddTorque(Vector3 t) {
            torque += t;
        }
    }

    public class Collider : Component {
        public bool enabled = true;
        public bool isTrigger;

        // The Rigidbody that moves this collider: on its own object or the nearest parent.
        internal Rigidbody body {
            get {
                for (Transform t = transform; t != null; t = t.parent) {
                    Rigidbody r = t.GetComponent<Rigidbody>();
                    if (r) return r;
                }
                return null;
            }
        }

        internal bool live { get { return enabled && this && gameObject.activeInHierarchy; } }
    }

    public class SphereCollider : Collider {
        public Vector3 center;
        public float radius = 0.5f;

        internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }

        internal float worldRadius {
            get {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class BoxCollider : Collider {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }

        // Half the size along the box's own axes, scaled.
        internal Vector3 halfExtents {
            get {
                Vector3 s = transform.lossyScale;
                return new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
            }
        }
    }

    public class Collision {
        /// <summary>
        /// Only the other collider is filled in; Unity's Collision also carries contact points,
        /// relative velocity and the other rigidbody.
        /// </summary>
        public Collider collider;

        public GameObject gameObject { get { return collider.gameObject; } }
    }

    // Holds its body at the pose it had to connectedBody when first stepped; without a connected
    // body it holds it in place. Destroying the joint frees the body.
    public class FixedJoint : Component {
        public Rigidbody connectedBody;
        internal bool held;
        internal Vector3 offset;
        internal Quaternion turn;
    }

    public static class Physics {
        static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static HashSet<Pair> touching = new HashSet<Pair>();

        struct Pair : IEquatable<Pair> {
            public Collider a, b;

            public bool Equals(Pair o) {
                return (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a));
            }

            public override int GetHashCode() {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a) ^ System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(b);
            }
        }

        // The nearest enabled collider of an active object in front of the ray (triggers too).
        public static bool Raycast(Ray ray, out RaycastHit hit) {
            hit = new RaycastHit();
            bool found = false;
            foreach (Collider c in Colliders()) {
                float d;
                Vector3 normal;
                if (!Intersect(ray, c, out d, out normal) || (found && d >= hit.distance)) continue;
                found = true;
                hit.collider = c;
                hit.distance = d;
                hit.point = ray.GetPoint(d);
                hit.normal = normal;
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Colliders()) {
                if (SphereOverlaps(position, radius, c)) list.Add(c);
            }
            return list.ToArray();
        }

        // One step of the world, before the scripts' Update: forces become velocity, bodies move, and
        // new contacts are told. A fast step is cut into short moves, so that nothing passes through.
        internal static void Simulate(float dt) {
            if (dt <= 0f) return;
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (GameObject go in Engine.objects.ToArray()) {
                if (!go.activeInHierarchy || !go) continue;
                foreach (Rigidbody r in go.GetComponents<Rigidbody>()) bodies.Add(r);
            }
            // Parents first, so that a body below another body ends where it was sent.
            bodies.Sort((p, q) => Depth(p.transform) - Depth(q.transform));
            float fastest = 0f;
            foreach (Rigidbody r in bodies) {
                float mass = r.mass > 0f ? r.mass : 1f;
                r.velocity += r.force * (dt / mass);
                // Torque is divided by mass here, not by an inertia tensor as in Unity, so a
                // body's shape and size do not change how fast it spins.
                r.angularVelocity += r.torque * (dt / mass);
                r.force = r.torque = Vector3.zero;
                if (!r.isKinematic) fastest = Math.Max(fastest, r.velocity.magnitude);
            }
            int steps = Math.Min(20, Math.Max(1, (int)Math.Ceiling(fastest * dt / 0.25f)));
            for (int i = 0; i < steps; i++) {
                Dictionary<Rigidbody, Vector3> positions = new Dictionary<Rigidbody, Vector3>();
                Dictionary<Rigidbody, Quaternion> rotations = new Dictionary<Rigidbody, Quaternion>();
                foreach (Rigidbody r in bodies) if (r && r.gameObject.activeInHierarchy) Step(r, dt / steps, positions, rotations);
                foreach (Rigidbody r in bodies) {
                    if (r.isKinematic || !r || !positions.ContainsKey(r)) continue;
                    r.transform.position = positions[r];
                    r.transform.rotation = rotations[r];
                }
                Contacts();
            }
        }

        internal static void Reset() {
            touching.Clear();
        }

        // Works out where a body goes in this move: a joined one from its connected body, a free one
        // from its velocity.
        static void Step(Rigidbody r, float dt, Dictionary<Rigidbody, Vector3> positions, Dictionary<Rigidbody, Quaternion> rotations) {
            if (positions.ContainsKey(r)) return;
            Transform t = r.transform;
            positions[r] = t.position;
            rotations[r] = t.rotation;
            if (r.isKinematic) return;
            FixedJoint joint = r.GetComponent<FixedJoint>();
            if (joint) {
                Rigidbody other = joint.connectedBody;
                bool connected = other && other.gameObject.activeInHierarchy;
                Vector3 basePosition = connected ? other.transform.position : Vector3.zero;
                Quaternion baseRotation = connected ? other.transform.rotation : Quaternion.identity;
                if (!joint.held) {
                    joint.held = true;
                    joint.offset = Quaternion.Inverse(baseRotation) * (t.position - basePosition);
                    joint.turn = Quaternion.Inverse(baseRotation) * t.rotation;
                }
                if (connected) {
                    Step(other, dt, positions, rotations);
                    basePosition = positions[other];
                    baseRotation = rotations[other];
                }
                positions[r] = basePosition + baseRotation * joint.offset;
                rotations[r] = baseRotation * joint.turn;
                r.velocity = connected ? other.velocity : Vector3.zero;
                r.angularVelocity = Vector3.zero;
                return;
            }
            if (r.useGravity) r.velocity += gravity * dt;
            r.velocity = r.velocity * (1f / (1f + r.drag * dt));
            // No contact stops or pushes a body: it keeps its velocity through other colliders,
            // where Unity would resolve the collision.
            positions[r] = t.position + r.velocity * dt;
            float angle = r.angularVelocity.magnitude * dt * Mathf.Rad2Deg;
            if (angle > 0f) rotations[r] = Quaternion.AngleAxis(angle, r.angularVelocity) * t.rotation;
        }

        static int Depth(Transform t) {
            int d = 0;
            for (; t.parent != null; t = t.parent) d++;
            return d;
        }

        // Tells both sides of every pair that began to overlap since the last step.
        static void Contacts() {
            List<Collider> all = Colliders();
            List<Rigidbody> owners = all.ConvertAll(c => c.body);
            HashSet<Pair> now = new HashSet<Pair>();
            List<Pair> begun = new List<Pair>();
            for (int i = 0; i < all.Count; i++) {
                if (owners[i] == null) continue;
                for (int j = 0; j < all.Count; j++) {
                    if (j == i || (owners[j] != null && j < i) || owners[i] == owners[j] || !Overlaps(all[i], all[j])) continue;
                    Pair p = new Pair { a = all[i], b = all[j] };
                    now.Add(p);
                    if (!touching.Contains(p)) begun.Add(p);
                }
            }
            touching = now;
            // Only the start of a contact is told: OnTriggerStay, OnTriggerExit, OnCollisionStay
            // and OnCollisionExit, which Unity sends, never come.
            foreach (Pair p in begun) {
                if (p.a.isTrigger || p.b.isTrigger) {
                    Tell(p.a, "OnTriggerEnter", p.b);
                    Tell(p.b, "OnTriggerEnter", p.a);
                } else {
                    Tell(p.a, "OnCollisionEnter", new Collision { collider = p.b });
                    Tell(p.b, "OnCollisionEnter", new Collision { collider = p.a });
                }
            }
        }

        // The scripts of the collider's object hear it, and those of its body's object if that is another.
        static void Tell(Collider c, string message, object arg) {
            if (!c.live) return;
            Rigidbody r = c.body;
            Send(c.gameObject, message, arg);
            if (r != null && r.gameObject != c.gameObject) Send(r.gameObject, message, arg);
        }

        static void Send(GameObject go, string message, object arg) {
            foreach (Component c in go.components.ToArray()) {
                if (c is MonoBehaviour && c.awoken && c && go.activeInHierarchy) Engine.Call(c, message, arg);
            }
        }

        static List<Collider> Colliders() {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in Engine.objects.ToArray()) {
                if (!go.activeInHierarchy || !go) continue;
                foreach (Collider c in go.GetComponents<Collider>()) if (c.enabled) list.Add(c);
            }
            return list;
        }

        static bool Overlaps(Collider a, Collider b) {
            if (a is SphereCollider) {
                SphereCollider s = (SphereCollider)a;
                return SphereOverlaps(s.worldCenter, s.worldRadius, b);
            }
            if (b is SphereCollider) return Overlaps(b, a);
            if (a is BoxCollider && b is BoxCollider) {
                Vector3 ca = ((BoxCollider)a).worldCenter, cb = ((BoxCollider)b).worldCenter;
                Vector3 ea = Extent((BoxCollider)a), eb = Extent((BoxCollider)b);
                // Two boxes are compared by the world-aligned boxes around them, so rotated boxes
                // can report a touch that Unity, which tests the true shapes, would not.
                return Math.Abs(ca.x - cb.x) <= ea.x + eb.x && Math.Abs(ca.y - cb.y) <= ea.y + eb.y && Math.Abs(ca.z - cb.z) <= ea.z + eb.z;
            }
            return false;
        }

        // Half the size of the world-aligned box around an oriented box.
        static Vector3 Extent(BoxCollider box) {
            Vector3 h = box.halfExtents;
            Quaternion q = box.transform.rotation;
            Vector3 x = q * new Vector3(h.x, 0f, 0f), y = q * new Vector3(0f, h.y, 0f), z = q * new Vector3(0f, 0f, h.z);
            return new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
        }

        static bool SphereOverlaps(Vector3 center, float radius, Collider c) {
            if (c is SphereCollider) {
                SphereCollider s = (SphereCollider)c;
                float r = radius + s.worldRadius;
                return (s.worldCenter - center).sqrMagnitude <= r * r;
            }
            if (c is BoxCollider) {
                BoxCollider box = (BoxCollider)c;
                Quaternion q = box.transform.rotation;
                Vector3 local = Quaternion.Inverse(q) * (center - box.worldCenter);
                Vector3 h = box.halfExtents;
                Vector3 nearest = new Vector3(Mathf.Clamp(local.x, -h.x, h.x), Mathf.Clamp(local.y, -h.y, h.y), Mathf.Clamp(local.z, -h.z, h.z));
                return (local - nearest).sqrMagnitude <= radius * radius;
            }
            return false;
        }

        // Where the ray enters the collider; a ray that starts inside does not hit it.
        static bool Intersect(Ray ray, Collider c, out float distance, out Vector3 normal) {
            distance = 0f;
            normal = Vector3.zero;
            if (c is SphereCollider) {
                SphereCollider s = (SphereCollider)c;
                Vector3 center = s.worldCenter;
                float r = s.worldRadius;
                Vector3 m = ray.origin - center;
                float b = Vector3.Dot(m, ray.direction);
                float q = m.sqrMagnitude - r * r;
                if (q < 0f || b > 0f) return false;
                float disc = b * b - q;
                if (disc < 0f) return false;
                distance = -b - (float)Math.Sqrt(disc);
                normal = (ray.GetPoint(distance) - center).normalized;
                return true;
            }
            if (c is BoxCollider) {
                BoxCollider box = (BoxCollider)c;
                Quaternion q = box.transform.rotation;
                Quaternion back = Quaternion.Inverse(q);
                Vector3 o = back * (ray.origin - box.worldCenter);
                Vector3 d = back * ray.direction;
                Vector3 h = box.halfExtents;
                float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { h.x, h.y, h.z };
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int axis = -1;
                float side = 0f;
                for (int i = 0; i < 3; i++) {
                    if (Math.Abs(ds[i]) < 1e-8f) {
                        if (Math.Abs(os[i]) > hs[i]) return false;
                        continue;
                    }
                    float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                    float enter = Math.Min(t1, t2), leave = Math.Max(t1, t2);
                    if (enter > near) {
                        near = enter;
                        axis = i;
                        side = ds[i] > 0f ? -1f : 1f;
                    }
                    far = Math.Min(far, leave);
                }
                if (axis < 0 || near > far || near < 0f) return false;
                distance = near;
                normal = q * new Vector3(axis == 0 ? side : 0f, axis == 1 ? side : 0f, axis == 2 ? side : 0f);
                return true;
            }
            return false;
        }
    }
}
