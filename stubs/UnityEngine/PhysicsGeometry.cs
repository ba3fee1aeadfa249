// Stand-in for PhysX/Box2D shape queries: boxes (axis aligned) and rounded shapes (a segment with a radius: sphere, capsule, circle).
using System;

namespace UnityEngine
{
    internal struct PhysicsShape
    {
        // 2D shapes lie in z = 0; their boxes reach far in z so that z never decides anything.
        internal const float FlatDepth = 10000f;

        public bool IsBox;
        public Vector3 Min, Max;
        public Vector3 A, B;
        public float Radius;

        /// <summary>
        /// Boxes are stored only as Min and Max corners, so they are always axis aligned. PhysX and
        /// Box2D boxes turn with their colliders.
        /// </summary>
        public static PhysicsShape Box(Vector3 center, Vector3 halfExtents)
        {
            halfExtents = new Vector3(Math.Abs(halfExtents.x), Math.Abs(halfExtents.y), Math.Abs(halfExtents.z));
            return new PhysicsShape { IsBox = true, Min = center - halfExtents, Max = center + halfExtents };
        }

        public static PhysicsShape Rounded(Vector3 a, Vector3 b, float radius) =>
            new PhysicsShape { A = a, B = b, Radius = Math.Abs(radius) };

        public Vector3 Center => IsBox ? (Min + Max) * 0.5f : (A + B) * 0.5f;

        public Bounds Bounds
        {
            get
            {
                var bounds = new Bounds();
                if (IsBox)
                {
                    bounds.SetMinMax(Min, Max);
                    return bounds;
                }

                var r = new Vector3(Radius, Radius, Radius);
                bounds.SetMinMax(Vector3.Min(A, B) - r, Vector3.Max(A, B) + r);
                return bounds;
            }
        }

        // The point of the shape nearest to p; p itself when p is inside.
        public Vector3 ClosestPoint(Vector3 p)
        {
            if (IsBox) return ClampToBox(p);
            var c = ClosestOnSegment(A, B, p);
            var d = p - c;
            float len = d.magnitude;
            return len <= Radius ? p : c + d * (Radius / len);
        }

        public bool Contains(Vector3 p)
        {
            if (IsBox)
                return p.x >= Min.x && p.x <= Max.x && p.y >= Min.y && p.y <= Max.y && p.z >= Min.z && p.z <= Max.z;
            return (p - ClosestOnSegment(A, B, p)).sqrMagnitude <= Radius * Radius;
        }

        // Ray from outside the shape; dir is normalized. A ray that starts inside does not hit (as PhysX).
        public bool Raycast(Vector3 origin, Vector3 dir, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            if (Contains(origin)) return false;
            return IsBox ? RaycastBox(origin, dir, maxDistance, out distance, out normal)
                : RaycastRounded(origin, dir, maxDistance, out distance, out normal);
        }

        private bool RaycastBox(Vector3 origin, Vector3 dir, float maxDistance, out float distance, out Vector3 normal)
        {
            float tNear = 0f, tFar = maxDistance;
            int hitAxis = -1;
            float hitSign = 0f;
            distance = 0f;
            normal = Vector3.zero;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = origin[axis], d = dir[axis], lo = Min[axis], hi = Max[axis];
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < lo || o > hi) return false;
                    continue;
                }

                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                float sign = -1f;
                if (t1 > t2)
                {
                    (t1, t2) = (t2, t1);
                    sign = 1f;
                }

                if (t1 > tNear)
                {
                    tNear = t1;
                    hitAxis = axis;
                    hitSign = sign;
                }

                tFar = Math.Min(tFar, t2);
                if (tNear > tFar) return false;
            }

            if (hitAxis < 0) return false;
            distance = tNear;
            var n = Vector3.zero;
            n[hitAxis] = hitSign;
            normal = n;
            return true;
        }

        private bool RaycastRounded(Vector3 origin, Vector3 dir, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            if ((A - B).sqrMagnitude < 1e-12f)
            {
                // Sphere: solve |origin + t dir - A| = r.
                var m = origin - A;
                float b = Vector3.Dot(m, dir), c = m.sqrMagnitude - Radius * Radius;
                float disc = b * b - c;
                if (c > 0f && b > 0f || disc < 0f) return false;
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0f || t > maxDistance) return false;
                distance = t;
                normal = (origin + dir * t - A).normalized;
                return true;
            }

            // Capsule: march along the ray by the distance to the surface.
            float travelled = 0f;
            // The capsule is hit by marching at most 256 steps and accepting any point within 1e-4
            // of the surface. A grazing ray may therefore miss or report a slightly short
            // distance, where PhysX solves capsules exactly.
            for (int i = 0; i < 256 && travelled <= maxDistance; i++)
            {
                var p = origin + dir * travelled;
                var core = ClosestOnSegment(A, B, p);
                float gap = (p - core).magnitude - Radius;
                if (gap < 1e-4f)
                {
                    distance = travelled;
                    normal = (p - core).normalized;
                    return true;
                }

                travelled += gap;
            }

            return false;
        }

        // How far and in which direction a must move to leave b; depth <= 0 when they do not overlap.
        public static float Penetration(in PhysicsShape a, in PhysicsShape b, out Vector3 normal)
        {
            if (a.IsBox && b.IsBox) return BoxBox(a, b, out normal);
            if (!a.IsBox && b.IsBox) return RoundedBox(a, b, out normal);
            if (a.IsBox)
            {
                float depth = RoundedBox(b, a, out normal);
                normal = -normal;
                return depth;
            }

            ClosestBetweenSegments(a.A, a.B, b.A, b.B, out var s, out var q);
            var d = s - q;
            float len = d.magnitude;
            normal = len > 1e-6f ? d / len : Vector3.up;
            return a.Radius + b.Radius - len;
        }

        public static bool Overlaps(in PhysicsShape a, in PhysicsShape b)
        {
            if (!a.Bounds.Intersects(b.Bounds)) return false;
            return Penetration(a, b, out _) > 0f;
        }

        private static float BoxBox(in PhysicsShape a, in PhysicsShape b, out Vector3 normal)
        {
            float best = float.MaxValue;
            normal = Vector3.up;
            Vector3 ca = a.Center, cb = b.Center;
            for (int axis = 0; axis < 3; axis++)
            {
                float overlap = Math.Min(a.Max[axis], b.Max[axis]) - Math.Max(a.Min[axis], b.Min[axis]);
                if (overlap >= best) continue;
                best = overlap;
                var n = Vector3.zero;
                n[axis] = ca[axis] >= cb[axis] ? 1f : -1f;
                normal = n;
            }

            return best;
        }

        private static float RoundedBox(in PhysicsShape a, in PhysicsShape box, out Vector3 normal)
        {
            var s = a.Center;
            var q = box.ClampToBox(s);
            // The closest points are approximated by 16 alternating projections between the
            // segment and the box, not found exactly, so depths and normals are approximate when
            // the core lies nearly along a face.
            for (int i = 0; i < 16; i++)
            {
                s = ClosestOnSegment(a.A, a.B, q);
                q = box.ClampToBox(s);
            }

            var d = s - q;
            float len = d.magnitude;
            if (len > 1e-6f)
            {
                normal = d / len;
                return a.Radius - len;
            }

            // The core is inside the box: leave by the nearest face.
            float best = float.MaxValue;
            normal = Vector3.up;
            for (int axis = 0; axis < 3; axis++)
            {
                float toMax = box.Max[axis] - s[axis], toMin = s[axis] - box.Min[axis];
                if (toMax < best)
                {
                    best = toMax;
                    normal = Axis(axis, 1f);
                }

                if (toMin < best)
                {
                    best = toMin;
                    normal = Axis(axis, -1f);
                }
            }

            return best + a.Radius;
        }

        private static Vector3 Axis(int axis, float sign)
        {
            var n = Vector3.zero;
            n[axis] = sign;
            return n;
        }

        private Vector3 ClampToBox(Vector3 p) => Vector3.Min(Vector3.Max(p, Min), Max);

        public static Vector3 ClosestOnSegment(Vector3 a, Vector3 b, Vector3 p)
        {
            var ab = b - a;
            float len2 = ab.sqrMagnitude;
            if (len2 < 1e-12f) return a;
            float t = Mathf.Clamp01(Vector3.Dot(p - a, ab) / len2);
            return a + ab * t;
        }

        private static void ClosestBetweenSegments(Vector3 a0, Vector3 a1, Vector3 b0, Vector3 b1, out Vector3 s, out Vector3 q)
        {
            s = (a0 + a1) * 0.5f;
            q = ClosestOnSegment(b0, b1, s);
            // Sixteen alternating projections approximate the closest points, so for nearly
            // parallel segments the depth and normal are approximate rather than exact.
            for (int i = 0; i < 16; i++)
            {
                s = ClosestOnSegment(a0, a1, q);
                q = ClosestOnSegment(b0, b1, s);
            }
        }
    }
}
