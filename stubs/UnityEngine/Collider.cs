// Stand-in for UnityEngine.Collider and its box, sphere and capsule kinds: plain shapes in world space (rotation bounds the box).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody => gameObject != null ? gameObject.GetComponentInParent<Rigidbody>() : null;

        public Bounds bounds => Shape.Bounds;

        public Vector3 ClosestPoint(Vector3 position) => Shape.ClosestPoint(position);

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            if (!Shape.Raycast(ray.origin, ray.direction, maxDistance, out var distance, out var normal)) return false;
            hitInfo = new RaycastHit { point = ray.GetPoint(distance), normal = normal, distance = distance, collider = this };
            return true;
        }

        internal bool IsLive => !IsDestroyed && enabled && gameObject != null && gameObject.activeInHierarchy;

        internal virtual PhysicsShape Shape => PhysicsShape.Rounded(transform.position, transform.position, 0f);

        // World half extents of a local box under the transform's rotation and scale (the box that holds it).
        internal Vector3 WorldHalfExtents(Vector3 localSize)
        {
            var half = Vector3.Scale(localSize, transform.lossyScale) * 0.5f;
            var r = transform.rotation;
            Vector3 ex = r * new Vector3(half.x, 0, 0), ey = r * new Vector3(0, half.y, 0), ez = r * new Vector3(0, 0, half.z);
            return new Vector3(
                Mathf.Abs(ex.x) + Mathf.Abs(ey.x) + Mathf.Abs(ez.x),
                Mathf.Abs(ex.y) + Mathf.Abs(ey.y) + Mathf.Abs(ez.y),
                Mathf.Abs(ex.z) + Mathf.Abs(ey.z) + Mathf.Abs(ez.z));
        }

        internal static PhysicsShape Capsule(Vector3 center, Vector3 axis, float radius, float height)
        {
            float half = Mathf.Max(0f, height * 0.5f - radius);
            return PhysicsShape.Rounded(center - axis * half, center + axis * half, radius);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Only the centre and the world-aligned half extents of the rotated box reach the shape,
        /// so a rotated box collides as the larger axis-aligned box that holds it, while Unity's
        /// BoxCollider keeps its orientation.
        /// </summary>
        internal override PhysicsShape Shape => PhysicsShape.Box(transform.TransformPoint(center), WorldHalfExtents(size));
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override PhysicsShape Shape
        {
            get
            {
                var s = transform.lossyScale;
                float scale = Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
                var c = transform.TransformPoint(center);
                return PhysicsShape.Rounded(c, c, radius * scale);
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;

        internal override PhysicsShape Shape
        {
            get
            {
                var s = transform.lossyScale;
                var axis = Vector3.zero;
                axis[direction] = 1f;
                float along = Mathf.Abs(s[direction]);
                float across = 0f;
                for (int i = 0; i < 3; i++)
                    if (i != direction)
                        across = Mathf.Max(across, Mathf.Abs(s[i]));
                return Capsule(transform.TransformPoint(center), transform.rotation * axis, radius * across, height * along);
            }
        }
    }
}
