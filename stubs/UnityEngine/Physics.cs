// Stand-in for UnityEngine.Physics: ray and overlap queries over the live 3D colliders, and the fixed step
// (rigidbodies, trigger and collision messages).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers = true;
        public static bool autoSyncTransforms;

        private static readonly LayerCollisionMatrix _matrix = new LayerCollisionMatrix();
        private static readonly PhysicsPairTracker<Collider, bool> _triggers = new PhysicsPairTracker<Collider, bool>();
        private static readonly PhysicsPairTracker<Collider, Contact> _collisions = new PhysicsPairTracker<Collider, Contact>();

        private struct Contact
        {
            public Collider A;
            public Vector3 Point;
            public Vector3 Normal; // points out of the other collider towards A
            public float Depth;
            public Vector3 RelativeVelocity; // A's velocity minus the other's
        }

        // Transforms are read when a query runs, so there is nothing to sync.
        public static void SyncTransforms()
        {
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) => _matrix.Set(layer1, layer2, ignore);

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => _matrix.Ignored(layer1, layer2);

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(origin, direction, out _, maxDistance, layerMask, queryTriggerInteraction);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var hits = RaycastAll(origin, direction, maxDistance, layerMask, queryTriggerInteraction);
            hitInfo = hits.Length > 0 ? hits[0] : default;
            return hits.Length > 0;
        }

        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(ray.origin, ray.direction, out _, maxDistance, layerMask, queryTriggerInteraction);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            RaycastAll(ray.origin, ray.direction, maxDistance, layerMask, queryTriggerInteraction);

        // Hits nearest first.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var ray = new Ray(origin, direction);
            if (ray.direction == Vector3.zero) return Array.Empty<RaycastHit>();
            var hits = new List<RaycastHit>();
            foreach (var c in Query(layerMask, queryTriggerInteraction))
                if (c.Raycast(ray, out var hit, maxDistance))
                    hits.Add(hit);
            // Sorting by distance is a stub choice; Unity gives RaycastAll results in no
            // guaranteed order.
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Overlap(PhysicsShape.Rounded(position, position, radius), layerMask, queryTriggerInteraction).Any();

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Overlap(PhysicsShape.Rounded(position, position, radius), layerMask, queryTriggerInteraction).ToArray();

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = AllLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            int count = 0;
            foreach (var c in Overlap(PhysicsShape.Rounded(position, position, radius), layerMask, queryTriggerInteraction))
            {
                if (count >= results.Length) break;
                results[count++] = c;
            }

            return count;
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents) =>
            OverlapBox(center, halfExtents, Quaternion.identity);

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = AllLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            // The rotated box is widened to the axis-aligned box around it, so the query can
            // return colliders the true box misses, unlike Unity's oriented test; half extents (1,
            // 1, 0) turned 45° about z become (1.414, 1.414, 0).
            Vector3 ex = orientation * new Vector3(halfExtents.x, 0, 0), ey = orientation * new Vector3(0, halfExtents.y, 0),
                ez = orientation * new Vector3(0, 0, halfExtents.z);
            var half = new Vector3(Mathf.Abs(ex.x) + Mathf.Abs(ey.x) + Mathf.Abs(ez.x),
                Mathf.Abs(ex.y) + Mathf.Abs(ey.y) + Mathf.Abs(ez.y), Mathf.Abs(ex.z) + Mathf.Abs(ey.z) + Mathf.Abs(ez.z));
            return Overlap(PhysicsShape.Box(center, half), layerMask, queryTriggerInteraction).ToArray();
        }

        private static IEnumerable<Collider> Overlap(PhysicsShape shape, int layerMask, QueryTriggerInteraction q)
        {
            foreach (var c in Query(layerMask, q))
                if (PhysicsShape.Overlaps(shape, c.Shape))
                    yield return c;
        }

        private static IEnumerable<Collider> Query(int layerMask, QueryTriggerInteraction q)
        {
            bool triggers = q == QueryTriggerInteraction.Collide || q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers;
            foreach (var c in Object.FindObjectsOfType<Collider>())
                if (c.IsLive && LayerMask.Contains(layerMask, c.gameObject.layer) && (triggers || !c.isTrigger))
                    yield return c;
        }

        internal static List<Collider> LiveColliders() => Object.FindObjectsOfType<Collider>().Where(c => c.IsLive).ToList();

        internal static bool LayersCollide(Collider a, Collider b) => !_matrix.Ignored(a.gameObject.layer, b.gameObject.layer);

        // One fixed step: move the rigidbodies, push dynamic ones out of solid colliders, then report contacts.
        public static void Simulate(float step)
        {
            if (step > 0f)
                foreach (var body in Object.FindObjectsOfType<Rigidbody>())
                    if (body.IsDynamic)
                        body.Integrate(step);

            var colliders = LiveColliders();
            var shapes = colliders.Select(c => c.Shape).ToArray();
            var bounds = shapes.Select(s => s.Bounds).ToArray();
            var bodies = colliders.Select(c => c.attachedRigidbody).ToArray();

            for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider a = colliders[i], b = colliders[j];
                Rigidbody ra = bodies[i], rb = bodies[j];
                if (ra != null && ra == rb) continue;
                bool anyBody = ra != null || rb != null || a is CharacterController || b is CharacterController;
                if (!anyBody || !LayersCollide(a, b) || !bounds[i].Intersects(bounds[j])) continue;
                float depth = PhysicsShape.Penetration(shapes[i], shapes[j], out var normal);
                if (depth <= 0f) continue;

                if (a.isTrigger || b.isTrigger)
                {
                    _triggers.Add(a, b, true);
                    continue;
                }

                bool da = ra != null && ra.IsDynamic && ra.detectCollisions, db = rb != null && rb.IsDynamic && rb.detectCollisions;
                if (!da && !db) continue;
                var relative = (ra != null ? ra.linearVelocity : Vector3.zero) - (rb != null ? rb.linearVelocity : Vector3.zero);
                // Mass is ignored when separating two dynamic bodies: each moves half the depth,
                // so a 0.2 overlap pushes both by 0.1, where Unity weighs the push by mass.
                float share = da && db ? 0.5f : 1f;
                if (da)
                {
                    a.transform.position += normal * (depth * share);
                    ra.RemoveVelocityInto(normal);
                }

                if (db)
                {
                    b.transform.position -= normal * (depth * share);
                    rb.RemoveVelocityInto(-normal);
                }

                // Each pair reports a single contact point, where Unity can report several.
                _collisions.Add(a, b, new Contact
                {
                    A = a, Point = shapes[j].ClosestPoint(shapes[i].Center), Normal = normal, Depth = depth, RelativeVelocity = relative
                });
            }

            _triggers.Flush("OnTriggerEnter", "OnTriggerStay", "OnTriggerExit", (receiver, other, _) => other,
                c => c.IsLive, c => c.attachedRigidbody != null ? c.attachedRigidbody.gameObject : null);
            _collisions.Flush("OnCollisionEnter", "OnCollisionStay", "OnCollisionExit", MakeCollision,
                c => c.IsLive, c => c.attachedRigidbody != null ? c.attachedRigidbody.gameObject : null);
        }

        private static object MakeCollision(Collider receiver, Collider other, Contact contact)
        {
            float sign = receiver == contact.A ? 1f : -1f;
            return new Collision
            {
                collider = other,
                relativeVelocity = contact.RelativeVelocity * sign,
                Contacts = new[]
                {
                    new ContactPoint
                    {
                        point = contact.Point, normal = contact.Normal * sign, separation = -contact.Depth,
                        thisCollider = receiver, otherCollider = other
                    }
                }
            };
        }
    }
}
