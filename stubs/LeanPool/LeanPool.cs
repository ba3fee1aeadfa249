// Stand-in for Lean Pool (Lean.Pool): prefab pools that reuse despawned clones (deactivated under the pool) before instantiating new ones.
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Pool
{
    public static class LeanPool
    {
        // Prefab -> pool.
        public static Dictionary<GameObject, LeanGameObjectPool> Links = new Dictionary<GameObject, LeanGameObjectPool>();

        // Clone -> pool that spawned it.
        internal static readonly Dictionary<GameObject, LeanGameObjectPool> ClonePools = new Dictionary<GameObject, LeanGameObjectPool>();

        private static readonly List<(GameObject clone, float time)> Delayed = new List<(GameObject, float)>();
        private static bool _hooked;

        public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            if (prefab == null)
            {
                Debug.LogError("Attempting to spawn a null prefab.");
                return null;
            }

            if (!Links.TryGetValue(prefab, out var pool) || pool == null)
            {
                pool = new GameObject(prefab.name + " Pool").AddComponent<LeanGameObjectPool>();
                pool.Prefab = prefab;
                Links[prefab] = pool;
            }

            if (pool.Prefab == null) pool.Prefab = prefab;
            return pool.Spawn(position, rotation, parent);
        }

        public static void Despawn(GameObject clone, float delay = 0f)
        {
            if (clone == null) return;
            if (delay > 0f)
            {
                if (!_hooked)
                {
                    _hooked = true;
                    FrameLoop.Update += RunDelayed;
                }

                Delayed.Add((clone, Time.time + delay));
                return;
            }

            if (ClonePools.TryGetValue(clone, out var pool) && pool != null)
            {
                pool.Despawn(clone);
                return;
            }

            Debug.LogWarning("You're attempting to despawn a GameObject that wasn't spawned from LeanPool: " + clone.name);
            Object.Destroy(clone);
        }

        public static void DespawnAll()
        {
            foreach (var pool in new HashSet<LeanGameObjectPool>(Links.Values))
                if (pool != null)
                    pool.DespawnAll();
        }

        private static void RunDelayed()
        {
            for (int i = 0; i < Delayed.Count; i++)
            {
                var (clone, time) = Delayed[i];
                if (time > Time.time) continue;
                Delayed.RemoveAt(i--);
                Despawn(clone);
            }
        }
    }

    public class LeanGameObjectPool : MonoBehaviour
    {
        public GameObject Prefab;
        // Most clones this pool makes; 0 means no limit.
        public int Capacity;
        // Keep the pool (and its despawned clones) across scene loads.
        public bool Persist;

        private readonly List<GameObject> _spawned = new List<GameObject>();
        private readonly List<GameObject> _despawned = new List<GameObject>();

        public int Spawned => _spawned.Count;
        public int Despawned => _despawned.Count;
        public int Total => _spawned.Count + _despawned.Count;

        private void Start()
        {
            if (Persist) DontDestroyOnLoad(gameObject);
        }

        // Registers an object made elsewhere as a clone of this pool that is in use.
        public void AddPreClone(GameObject clone)
        {
            if (clone == null || _spawned.Contains(clone)) return;
            _despawned.Remove(clone);
            _spawned.Add(clone);
            LeanPool.ClonePools[clone] = this;
        }

        internal GameObject Spawn(Vector3 position, Quaternion rotation, Transform parent)
        {
            _despawned.RemoveAll(c => c == null);
            GameObject clone;
            if (_despawned.Count > 0)
            {
                clone = _despawned[_despawned.Count - 1];
                _despawned.RemoveAt(_despawned.Count - 1);
                clone.transform.SetParent(parent, false);
                clone.transform.position = position;
                clone.transform.rotation = rotation;
            }
            else
            {
                _spawned.RemoveAll(c => c == null);
                if (Capacity > 0 && Total >= Capacity)
                {
                    Debug.LogWarning("LeanGameObjectPool '" + name + "' is at capacity (" + Capacity + ").");
                    return null;
                }

                clone = Instantiate(Prefab, position, rotation, parent);
                clone.name = Prefab.name;
            }

            // No spawn or despawn notification reaches the clone's components, unlike Lean Pool,
            // whose pools can call OnSpawn and OnDespawn on IPoolable components.
            _spawned.Add(clone);
            LeanPool.ClonePools[clone] = this;
            clone.SetActive(true);
            return clone;
        }

        internal void Despawn(GameObject clone)
        {
            if (!_spawned.Remove(clone))
            {
                Debug.LogWarning("You're attempting to despawn " + clone.name + ", but it's already despawned.");
                return;
            }

            clone.SetActive(false);
            clone.transform.SetParent(transform, false);
            _despawned.Add(clone);
        }

        public void DespawnAll()
        {
            foreach (var clone in _spawned.ToArray())
                if (clone != null)
                    Despawn(clone);
            _spawned.RemoveAll(c => c == null);
        }

        private void OnDestroy()
        {
            foreach (var clone in _spawned)
                if (clone != null)
                    LeanPool.ClonePools.Remove(clone);
            foreach (var clone in _despawned)
                if (clone != null)
                    LeanPool.ClonePools.Remove(clone);
        }
    }
}
