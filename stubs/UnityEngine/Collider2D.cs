// Stand-in for UnityEngine.Collider2D and its box and circle kinds: shapes in the xy plane (z is ignored, as in Box2D).
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public LayerMask includeLayers;
        public LayerMask excludeLayers;

        public Rigidbody2D attachedRigidbody => gameObject != null ? gameObject.GetComponentInParent<Rigidbody2D>() : null;

        public Bounds bounds
        {
            get
            {
                var b = Shape.Bounds;
                var min = b.min;
                var max = b.max;
                float z = transform.position.z;
                b.SetMinMax(new Vector3(min.x, min.y, z), new Vector3(max.x, max.y, z));
                return b;
            }
        }

        public bool OverlapPoint(Vector2 point) => Shape.Contains(new Vector3(point.x, point.y, 0f));

        public Vector2 ClosestPoint(Vector2 position) => Shape.ClosestPoint(new Vector3(position.x, position.y, 0f));

        internal bool IsLive => isActiveAndEnabled;

        internal Vector3 FlatCenter
        {
            get
            {
                var c = transform.TransformPoint(new Vector3(offset.x, offset.y, 0f));
                return new Vector3(c.x, c.y, 0f);
            }
        }

        internal virtual PhysicsShape Shape => PhysicsShape.Rounded(FlatCenter, FlatCenter, 0f);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public float edgeRadius;

        internal override PhysicsShape Shape
        {
            get
            {
                var s = transform.lossyScale;
                float hx = Mathf.Abs(size.x * s.x) * 0.5f + edgeRadius, hy = Mathf.Abs(size.y * s.y) * 0.5f + edgeRadius;
                // A rotated box becomes the axis-aligned box around it, unlike Unity, which keeps
                // the rotated box; a unit box at 45 degrees spans about 1.41 on each axis here.
                // edgeRadius only widens the box and leaves the corners square, while Unity rounds
                // them.
                float angle = transform.eulerAngles.z * Mathf.Deg2Rad;
                float cos = Mathf.Abs(Mathf.Cos(angle)), sin = Mathf.Abs(Mathf.Sin(angle));
                var half = new Vector3(hx * cos + hy * sin, hx * sin + hy * cos, PhysicsShape.FlatDepth);
                return PhysicsShape.Box(FlatCenter, half);
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override PhysicsShape Shape
        {
            get
            {
                var s = transform.lossyScale;
                float scale = Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
                return PhysicsShape.Rounded(FlatCenter, FlatCenter, radius * scale);
            }
        }
    }
}
