// Stand-in for UnityEngine.Physics2D: queries over the live 2D colliders in the xy plane, ignored pairs, and the fixed step
// (bodies, hinge joints, contacts, trigger and collision messages).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static Vector2 gravity = new Vector2(0f, -9.81f);
        public static bool queriesHitTriggers = true;
        public static bool queriesStartInColliders = true;

        private static readonly LayerCollisionMatrix _matrix = new LayerCollisionMatrix();
        private static readonly HashSet<(Collider2D, Collider2D)> _ignoredPairs = new HashSet<(Collider2D, Collider2D)>();
        private static readonly PhysicsPairTracker<Collider2D, bool> _triggers = new PhysicsPairTracker<Collider2D, bool>();
        private static readonly PhysicsPairTracker<Collider2D, Contact> _collisions = new PhysicsPairTracker<Collider2D, Contact>();

        private struct Contact
        {
            public Collider2D A;
            public Vector2 Point;
            public Vector2 Normal; // points out of the other collider towards A
            public float Depth;
            public Vector2 RelativeVelocity;
        }

        private static (Collider2D, Collider2D) Key(Collider2D a, Collider2D b) =>
            a.GetInstanceID() <= b.GetInstanceID() ? (a, b) : (b, a);

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (collider1 == null || collider2 == null) throw new ArgumentNullException(collider1 == null ? nameof(collider1) : nameof(collider2));
            _ignoredPairs.RemoveWhere(p => p.Item1 == null || p.Item2 == null);
            if (ignore) _ignoredPairs.Add(Key(collider1, collider2));
            else _ignoredPairs.Remove(Key(collider1, collider2));
        }

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) => _ignoredPairs.Contains(Key(collider1, collider2));

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) => _matrix.Set(layer1, layer2, ignore);

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => _matrix.Ignored(layer1, layer2);

        /// <summary>
        /// Unity's 2D queries also take minDepth and maxDepth arguments to filter colliders by z;
        /// this stub has no such filter.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers)
        {
            var hits = RaycastAll(origin, direction, distance, layerMask);
            return hits.Length > 0 ? hits[0] : default;
        }

        // Hits nearest first; a ray that starts inside a collider hits it at its origin (queriesStartInColliders).
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers)
        {
            var dir = new Vector3(direction.x, direction.y, 0f).normalized;
            var from = new Vector3(origin.x, origin.y, 0f);
            if (dir == Vector3.zero) return Array.Empty<RaycastHit2D>();
            var hits = new List<RaycastHit2D>();
            foreach (var c in Query(layerMask))
            {
                var shape = c.Shape;
                if (shape.Contains(from))
                {
                    if (queriesStartInColliders)
                        hits.Add(new RaycastHit2D { point = origin, normal = -(Vector2)dir, distance = 0f, fraction = 0f, collider = c });
                    continue;
                }

                if (!shape.Raycast(from, dir, distance, out var d, out var normal)) continue;
                hits.Add(new RaycastHit2D
                {
                    point = from + dir * d, normal = normal, distance = d,
                    fraction = float.IsInfinity(distance) || distance <= 0f ? 0f : d / distance, collider = c
                });
            }

            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) =>
            OverlapCircleAll(point, radius, layerMask).FirstOrDefault();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            var p = new Vector3(point.x, point.y, 0f);
            return Overlap(PhysicsShape.Rounded(p, p, radius), layerMask).ToArray();
        }

        public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask = DefaultRaycastLayers)
        {
            var found = OverlapCircleAll(point, radius, layerMask);
            int count = Math.Min(found.Length, results.Length);
            Array.Copy(found, results, count);
            return count;
        }

        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers) =>
            OverlapBoxAll(point, size, angle, layerMask).FirstOrDefault();

        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers)
        {
            // The rotated box is replaced by the axis-aligned box that encloses it, so it can
            // report colliders near its corners that Unity, which tests the rotated box itself,
            // would not. Example: size (2, 2) at 45 degrees gives cos = sin ≈ 0.707 and half
            // extents ≈ 1.414 on both axes, a 2.83-wide square instead of a diamond.
            float rad = angle * Mathf.Deg2Rad, cos = Mathf.Abs(Mathf.Cos(rad)), sin = Mathf.Abs(Mathf.Sin(rad));
            float hx = Mathf.Abs(size.x) * 0.5f, hy = Mathf.Abs(size.y) * 0.5f;
            var half = new Vector3(hx * cos + hy * sin, hx * sin + hy * cos, PhysicsShape.FlatDepth);
            return Overlap(PhysicsShape.Box(new Vector3(point.x, point.y, 0f), half), layerMask).ToArray();
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers) =>
            Query(layerMask).FirstOrDefault(c => c.OverlapPoint(point));

        private static IEnumerable<Collider2D> Overlap(PhysicsShape shape, int layerMask)
        {
            foreach (var c in Query(layerMask))
                if (PhysicsShape.Overlaps(shape, c.Shape))
                    yield return c;
        }

        private static IEnumerable<Collider2D> Query(int layerMask)
        {
            foreach (var c in Object.FindObjectsOfType<Collider2D>())
                if (c.IsLive && LayerMask.Contains(layerMask, c.gameObject.layer) && (queriesHitTriggers || !c.isTrigger))
                    yield return c;
        }

        // Whether two colliders may touch: ignored pairs, then each collider's exclude and include layers, then the matrix.
        internal static bool Interacts(Collider2D a, Collider2D b)
        {
            if (_ignoredPairs.Contains(Key(a, b))) return false;
            int la = a.gameObject.layer, lb = b.gameObject.layer;
            if (LayerMask.Contains(a.excludeLayers, lb) || LayerMask.Contains(b.excludeLayers, la)) return false;
            if (LayerMask.Contains(a.includeLayers, lb) || LayerMask.Contains(b.includeLayers, la)) return true;
            return !_matrix.Ignored(la, lb);
        }

        // One fixed step: move the bodies, hold hinge joints together, push dynamic bodies out of solid colliders, report contacts.
        public static void Simulate(float step)
        {
            // Unity's Box2D step resolves contacts with impulses, masses, friction and bounciness.
            // Here an overlap only moves dynamic bodies apart by the penetration depth and cancels
            // their velocity into the normal. When both bodies are dynamic, each moves half the
            // depth whatever their masses. Unity's Simulate also returns a bool, while this one
            // returns nothing.
            var joints = Object.FindObjectsOfType<HingeJoint2D>().Where(j => j.isActiveAndEnabled).ToArray();
            foreach (var joint in joints) joint.AutoConfigure();
            if (step > 0f)
            {
                foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
                    body.Integrate(step);
                for (int pass = 0; pass < 4; pass++)
                    foreach (var joint in joints)
                        joint.Solve();
            }

            var colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.IsLive).ToList();
            var shapes = colliders.Select(c => c.Shape).ToArray();
            var bounds = shapes.Select(s => s.Bounds).ToArray();
            var bodies = colliders.Select(c => c.attachedRigidbody).ToArray();

            for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider2D a = colliders[i], b = colliders[j];
                Rigidbody2D ra = bodies[i] != null && bodies[i].IsLive ? bodies[i] : null;
                Rigidbody2D rb = bodies[j] != null && bodies[j].IsLive ? bodies[j] : null;
                if (ra == null && rb == null || ra != null && ra == rb) continue;
                if (!bounds[i].Intersects(bounds[j]) || !Interacts(a, b)) continue;
                float depth = PhysicsShape.Penetration(shapes[i], shapes[j], out var n3);
                if (depth <= 0f) continue;

                if (a.isTrigger || b.isTrigger)
                {
                    _triggers.Add(a, b, true);
                    continue;
                }

                bool da = ra != null && ra.IsDynamic, db = rb != null && rb.IsDynamic;
                if (!da && !db || Joined(ra, rb, joints)) continue;
                Vector2 normal = n3;
                var relative = (ra != null ? ra.linearVelocity : Vector2.zero) - (rb != null ? rb.linearVelocity : Vector2.zero);
                float share = da && db ? 0.5f : 1f;
                if (da)
                {
                    ra.Push(normal * (depth * share));
                    ra.RemoveVelocityInto(normal);
                }

                if (db)
                {
                    rb.Push(-normal * (depth * share));
                    rb.RemoveVelocityInto(-normal);
                }

                _collisions.Add(a, b, new Contact
                {
                    A = a, Point = shapes[j].ClosestPoint(shapes[i].Center), Normal = normal, Depth = depth, RelativeVelocity = relative
                });
            }

            _triggers.Flush("OnTriggerEnter2D", "OnTriggerStay2D", "OnTriggerExit2D", (receiver, other, _) => other,
                c => c.IsLive, c => c.attachedRigidbody != null ? c.attachedRigidbody.gameObject : null);
            _collisions.Flush("OnCollisionEnter2D", "OnCollisionStay2D", "OnCollisionExit2D", MakeCollision,
                c => c.IsLive, c => c.attachedRigidbody != null ? c.attachedRigidbody.gameObject : null);
        }

        // Bodies held by a joint do not collide with each other unless the joint says so.
        private static bool Joined(Rigidbody2D a, Rigidbody2D b, HingeJoint2D[] joints)
        {
            if (a == null || b == null) return false;
            foreach (var joint in joints)
            {
                if (joint.enableCollision || joint.connectedBody == null) continue;
                var own = joint.attachedRigidbody;
                if (own == a && joint.connectedBody == b || own == b && joint.connectedBody == a) return true;
            }

            return false;
        }

        private static object MakeCollision(Collider2D receiver, Collider2D other, Contact contact)
        {
            float sign = receiver == contact.A ? 1f : -1f;
            // Each Collision2D carries a single contact point, the point of the second collider
            // nearest the first collider's centre. Unity can report two contact points for polygon
            // contacts.
            return new Collision2D
            {
                collider = other,
                otherCollider = receiver,
                relativeVelocity = contact.RelativeVelocity * sign,
                Contacts = new[]
                {
                    new ContactPoint2D
                    {
                        point = contact.Point, normal = contact.Normal * sign, separation = -contact.Depth,
                        collider = other, otherCollider = receiver
                    }
                }
            };
        }
    }
}
