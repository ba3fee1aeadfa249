// Stand-in for the physics engines' contact reports: pairs found each fixed step become Enter/Stay/Exit messages.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class PhysicsLoop
    {
#pragma warning disable CA2255 // the stand-in hooks itself into the frame loop when the assembly loads
        [ModuleInitializer]
#pragma warning restore CA2255
        internal static void Hook()
        {
            FrameLoop.FixedUpdate += Step;
        }

        private static void Step()
        {
            // Unity steps physics by fixedDeltaTime and lets timeScale change how often steps run;
            // here each step's length is scaled by timeScale instead.
            float dt = Time.fixedDeltaTime * Time.timeScale;
            Physics.Simulate(dt);
            Physics2D.Simulate(dt);
        }
    }

    // Pairs of colliders touching this step, compared with the last step's. TInfo carries what a collision message needs.
    internal sealed class PhysicsPairTracker<TCollider, TInfo> where TCollider : Component
    {
        private Dictionary<(TCollider, TCollider), TInfo> _previous = new Dictionary<(TCollider, TCollider), TInfo>();
        private Dictionary<(TCollider, TCollider), TInfo> _current = new Dictionary<(TCollider, TCollider), TInfo>();

        public void Add(TCollider a, TCollider b, TInfo info)
        {
            if (a.GetInstanceID() > b.GetInstanceID()) (a, b) = (b, a);
            _current[(a, b)] = info;
        }

        // arg(receiver, other, info) builds what the receiver's method gets; owner(c) is the object holding c's body.
        public void Flush(string enter, string stay, string exit, Func<TCollider, TCollider, TInfo, object> arg,
            Func<TCollider, bool> isLive, Func<TCollider, GameObject> owner)
        {
            var messages = new List<(TCollider, TCollider, TInfo, string)>();
            foreach (var pair in _current)
                messages.Add((pair.Key.Item1, pair.Key.Item2, pair.Value, _previous.ContainsKey(pair.Key) ? stay : enter));
            foreach (var pair in _previous)
            {
                var (a, b) = pair.Key;
                // As in Unity: a collider that was disabled or destroyed sends no exit.
                if (!_current.ContainsKey(pair.Key) && isLive(a) && isLive(b))
                    messages.Add((a, b, pair.Value, exit));
            }

            (_previous, _current) = (_current, _previous);
            _current.Clear();

            foreach (var (a, b, info, method) in messages)
            {
                Send(a, b, info, method, arg, owner);
                Send(b, a, info, method, arg, owner);
            }
        }

        private static void Send(TCollider receiver, TCollider other, TInfo info, string method,
            Func<TCollider, TCollider, TInfo, object> arg, Func<TCollider, GameObject> owner)
        {
            if (receiver == null || receiver.gameObject == null) return;
            var value = arg(receiver, other, info);
            receiver.gameObject.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
            var body = owner(receiver);
            if (body != null && body != receiver.gameObject)
                body.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        }

        public void Clear()
        {
            _previous.Clear();
            _current.Clear();
        }
    }

    // A layer-against-layer table of ignored pairs (the project's collision matrix).
    internal sealed class LayerCollisionMatrix
    {
        private readonly uint[] _ignored = new uint[32];

        public void Set(int a, int b, bool ignore)
        {
            if (a < 0 || a > 31 || b < 0 || b > 31) throw new ArgumentOutOfRangeException("layer", "Layer numbers must be between 0 and 31.");
            if (ignore)
            {
                _ignored[a] |= 1u << b;
                _ignored[b] |= 1u << a;
            }
            else
            {
                _ignored[a] &= ~(1u << b);
                _ignored[b] &= ~(1u << a);
            }
        }

        public bool Ignored(int a, int b) => (_ignored[a & 31] & (1u << (b & 31))) != 0;

        // The layers layer collides with, as a mask.
        public int MaskFor(int layer) => (int)~_ignored[layer & 31];
    }
}
