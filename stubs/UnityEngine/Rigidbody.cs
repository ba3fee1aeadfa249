// Stand-in for UnityEngine.Rigidbody: velocity and gravity integrated each fixed step, pushed out of solid colliders.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        public bool detectCollisions = true;

        private Vector3 _velocity;
        private Vector3 _force;
        private bool _sleeping;

        public Vector3 linearVelocity
        {
            get => _velocity;
            set
            {
                _velocity = value;
                _sleeping = false;
            }
        }

        public Vector3 velocity
        {
            get => linearVelocity;
            set => linearVelocity = value;
        }

        public Vector3 angularVelocity { get; set; }

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public Quaternion rotation
        {
            get => transform.rotation;
            set => transform.rotation = value;
        }

        /// <summary>
        /// This stub moves the transform at once, where Unity carries the body there during the
        /// next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;

        public void MoveRotation(Quaternion rot) => transform.rotation = rot;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            _sleeping = false;
            switch (mode)
            {
                case ForceMode.Force: _force += force / Mathf.Max(mass, 1e-6f); break;
                case ForceMode.Acceleration: _force += force; break;
                case ForceMode.Impulse: _velocity += force / Mathf.Max(mass, 1e-6f); break;
                case ForceMode.VelocityChange: _velocity += force; break;
            }
        }

        public void Sleep()
        {
            _sleeping = true;
            _velocity = Vector3.zero;
            angularVelocity = Vector3.zero;
        }

        public void WakeUp() => _sleeping = false;

        public bool IsSleeping() => _sleeping;

        internal bool IsDynamic => !isKinematic && !_sleeping && !IsDestroyed && gameObject.activeInHierarchy;

        // One fixed step: forces and gravity change the velocity, the velocity moves the body.
        internal void Integrate(float dt)
        {
            // No drag is applied, so only gravity, forces and contact normals change the velocity;
            // Unity's Rigidbody also damps it by its drag.
            if (useGravity) _velocity += Physics.gravity * dt;
            _velocity += _force * dt;
            _force = Vector3.zero;
            transform.position += _velocity * dt;
            if (angularVelocity != Vector3.zero)
                transform.rotation = Quaternion.Euler(angularVelocity * (dt * Mathf.Rad2Deg)) * transform.rotation;
        }

        internal void RemoveVelocityInto(Vector3 normal)
        {
            float into = Vector3.Dot(_velocity, normal);
            if (into < 0f) _velocity -= normal * into;
        }
    }
}
