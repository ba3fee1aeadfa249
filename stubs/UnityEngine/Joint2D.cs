// Stand-in for UnityEngine.Joint2D and HingeJoint2D: the joint keeps its anchor on the connected body's anchor (a pin, no limits or motor).
namespace UnityEngine
{
    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public bool enableCollision;
        public float breakForce = Mathf.Infinity;

        public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();
    }

    public class AnchoredJoint2D : Joint2D
    {
        public Vector2 anchor;
        public Vector2 connectedAnchor;
        public bool autoConfigureConnectedAnchor = true;

        private bool _configured;

        internal override void OnEnabled() => _configured = false;

        // With autoConfigureConnectedAnchor the connected anchor is taken from where the joint is when it starts working.
        internal void AutoConfigure()
        {
            if (_configured) return;
            _configured = true;
            if (!autoConfigureConnectedAnchor) return;
            var world = transform.TransformPoint(anchor);
            connectedAnchor = connectedBody != null ? (Vector2)connectedBody.transform.InverseTransformPoint(world) : (Vector2)world;
        }

        // Brings the anchors together again. A body hanging from a fixed point swings about it (its centre is kept at the
        // anchor's distance and turned to face it); two moving bodies are pulled together half way each.
        internal void Solve()
        {
            var own = attachedRigidbody;
            if (own == null) return;
            Vector2 here = transform.TransformPoint(anchor);
            Vector2 there = connectedBody != null ? (Vector2)connectedBody.transform.TransformPoint(connectedAnchor) : connectedAnchor;
            var gap = there - here;
            if (gap.sqrMagnitude < 1e-10f) return;
            bool ownMoves = own.IsDynamic, otherMoves = connectedBody != null && connectedBody.IsDynamic;
            if (!ownMoves && !otherMoves) return;
            if (ownMoves && !otherMoves)
            {
                Swing(own, there);
                return;
            }

            float share = ownMoves ? 0.5f : 1f;
            var n = gap.normalized;
            if (ownMoves)
            {
                own.Push(gap * share);
                own.RemoveVelocityInto(n);
            }

            connectedBody.Push(-gap * share);
            connectedBody.RemoveVelocityInto(-n);
        }

        private void Swing(Rigidbody2D own, Vector2 pivot)
        {
            var scale = transform.lossyScale;
            var arm = new Vector2(anchor.x * scale.x, anchor.y * scale.y);
            float length = arm.magnitude;
            if (length < 1e-6f)
            {
                own.Push(pivot - (Vector2)transform.position);
                return;
            }

            Vector2 centre = transform.position;
            var outward = centre - pivot;
            if (outward.sqrMagnitude < 1e-12f) outward = -(Vector2)(transform.rotation * (Vector3)arm);
            outward = outward.normalized;
            own.position = pivot + outward * length;
            own.rotation = (Mathf.Atan2(-outward.y, -outward.x) - Mathf.Atan2(arm.y, arm.x)) * Mathf.Rad2Deg;
            own.RemoveVelocityInto(-outward);
        }
    }

    public class HingeJoint2D : AnchoredJoint2D
    {
        public bool useLimits;
        public bool useMotor;
    }
}
