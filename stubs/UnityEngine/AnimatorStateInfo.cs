// Stand-in for UnityEngine.AnimatorStateInfo: a snapshot of one layer's state (hashes, normalized time, length, speed).
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private int _fullPathHash;
        private int _shortNameHash;
        private int _tagHash;
        private float _normalizedTime;
        private float _length;
        private float _speed;
        private float _speedMultiplier;
        private bool _loop;

        internal AnimatorStateInfo(string layerName, AnimatorState state, float normalizedTime, float speedMultiplier)
        {
            _fullPathHash = Animator.StringToHash(layerName + "." + state.name);
            _shortNameHash = Animator.StringToHash(state.name);
            _tagHash = Animator.StringToHash(state.tag ?? "");
            _normalizedTime = normalizedTime;
            _speed = state.speed;
            _speedMultiplier = speedMultiplier;
            float rate = Mathf.Abs(state.speed * speedMultiplier);
            _length = rate > 0f ? state.length / rate : state.length;
            _loop = state.loop;
        }

        public int fullPathHash => _fullPathHash;
        public int shortNameHash => _shortNameHash;
        public int nameHash => _fullPathHash;
        public int tagHash => _tagHash;
        public float normalizedTime => _normalizedTime;
        public float length => _length;
        public float speed => _speed;
        public float speedMultiplier => _speedMultiplier;
        public bool loop => _loop;

        public bool IsName(string name)
        {
            int hash = Animator.StringToHash(name);
            return hash == _fullPathHash || hash == _shortNameHash;
        }

        public bool IsTag(string tag) => Animator.StringToHash(tag) == _tagHash;
    }
}
