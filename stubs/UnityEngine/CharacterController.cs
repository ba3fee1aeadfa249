// Stand-in for UnityEngine.CharacterController: an upright capsule that Move() slides out of solid colliders, with ground contact.
namespace UnityEngine
{
    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public float skinWidth = 0.08f;

        public CollisionFlags collisionFlags { get; private set; }
        public bool isGrounded => (collisionFlags & CollisionFlags.Below) != 0;
        public Vector3 velocity { get; private set; }

        internal override PhysicsShape Shape
        {
            get
            {
                var s = transform.lossyScale;
                float across = Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z));
                return Capsule(transform.TransformPoint(center), Vector3.up, radius * across, height * Mathf.Abs(s.y));
            }
        }

        /// <summary>
        /// Move jumps the full motion at once, then pushes out of overlaps in at most four passes,
        /// with no slope limit or step offset; Unity sweeps the capsule along the motion, so thin
        /// colliders that Unity would stop at can be passed through here.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            if (!IsLive)
            {
                Debug.LogError("CharacterController.Move called on inactive controller");
                return CollisionFlags.None;
            }

            var start = transform.position;
            transform.position = start + motion;
            var flags = CollisionFlags.None;
            var others = Physics.LiveColliders();
            for (int pass = 0; pass < 4; pass++)
            {
                bool pushed = false;
                foreach (var other in others)
                {
                    if (other == this || other.isTrigger || other.transform.IsChildOf(transform) || !Physics.LayersCollide(this, other)) continue;
                    var shape = Shape;
                    var otherShape = other.Shape;
                    if (!shape.Bounds.Intersects(Grow(otherShape.Bounds, skinWidth))) continue;
                    float depth = PhysicsShape.Penetration(shape, otherShape, out var normal);
                    if (depth <= -skinWidth) continue;
                    if (normal.y > 0.7f) flags |= CollisionFlags.Below;
                    else if (depth > 0f && normal.y < -0.7f) flags |= CollisionFlags.Above;
                    else if (depth > 0f) flags |= CollisionFlags.Sides;
                    if (depth <= 0f) continue;
                    transform.position += normal * depth;
                    pushed = true;
                }

                if (!pushed) break;
            }

            float dt = Time.deltaTime;
            velocity = dt > 0f ? (transform.position - start) / dt : Vector3.zero;
            collisionFlags = flags;
            return flags;
        }

        private static Bounds Grow(Bounds b, float amount)
        {
            b.Expand(amount * 2f);
            return b;
        }
    }
}
