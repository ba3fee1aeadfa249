// Stand-in for UnityEngine.Rigidbody2D: velocity, forces and gravity integrated each fixed step in the xy plane.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public float mass = 1f;
        public float gravityScale = 1f;
        public float linearDamping;
        public bool isKinematic;
        public bool simulated = true;
        public bool freezeRotation;

        private Vector2 _velocity;
        private float _angularVelocity;
        private Vector2 _force;
        private bool _sleeping;

        public Vector2 linearVelocity
        {
            get => _velocity;
            set
            {
                _velocity = value;
                _sleeping = false;
            }
        }

        public Vector2 velocity
        {
            get => linearVelocity;
            set => linearVelocity = value;
        }

        // Degrees per second about z.
        public float angularVelocity
        {
            get => _angularVelocity;
            set
            {
                _angularVelocity = value;
                _sleeping = false;
            }
        }

        public Vector2 position
        {
            get => transform.position;
            set
            {
                var p = transform.position;
                transform.position = new Vector3(value.x, value.y, p.z);
            }
        }

        // Degrees about z.
        public float rotation
        {
            get => transform.eulerAngles.z;
            set
            {
                var e = transform.eulerAngles;
                transform.eulerAngles = new Vector3(e.x, e.y, value);
            }
        }

        /// <summary>
        /// This stub sets the position at once, where Unity moves the body during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector2 position) => this.position = position;

        public void MoveRotation(float angle) => rotation = angle;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            _sleeping = false;
            if (mode == ForceMode2D.Impulse) _velocity += force / Mathf.Max(mass, 1e-6f);
            else _force += force;
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            _sleeping = false;
            // This stub divides by mass, where Unity divides torque by the body's rotational
            // inertia. A Force-mode torque also becomes spin right away, scaled by one fixed step,
            // instead of at the next step.
            float change = torque / Mathf.Max(mass, 1e-6f) * Mathf.Rad2Deg;
            _angularVelocity += mode == ForceMode2D.Impulse ? change : change * Time.fixedDeltaTime;
        }

        public void Sleep()
        {
            _sleeping = true;
            _velocity = Vector2.zero;
            _angularVelocity = 0f;
            _force = Vector2.zero;
        }

        public void WakeUp() => _sleeping = false;

        public bool IsSleeping() => _sleeping;

        public bool IsAwake() => !_sleeping;

        internal bool IsLive => simulated && !IsDestroyed && gameObject.activeInHierarchy;

        internal bool IsDynamic => IsLive && !isKinematic;

        // One fixed step. Kinematic bodies move by their velocity only; dynamic ones also take gravity and forces.
        internal void Integrate(float dt)
        {
            if (!IsLive || _sleeping) return;
            if (!isKinematic)
            {
                _velocity += Physics2D.gravity * (gravityScale * dt);
                _velocity += _force / Mathf.Max(mass, 1e-6f) * dt;
                _velocity *= 1f / (1f + dt * linearDamping);
            }

            _force = Vector2.zero;
            if (_velocity != Vector2.zero) position += _velocity * dt;
            if (_angularVelocity != 0f && !freezeRotation) rotation += _angularVelocity * dt;
        }

        internal void Push(Vector2 delta) => position += delta;

        internal void RemoveVelocityInto(Vector2 normal)
        {
            float into = Vector2.Dot(_velocity, normal);
            if (into < 0f) _velocity -= normal * into;
        }
    }
}
