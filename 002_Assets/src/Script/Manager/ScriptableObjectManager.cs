/*
 * Pools ScriptDataBase instances, one stack per runtime type. Spawn creates a type's pool lazily
 * from the first template seen and pops a stored instance or makes a new one; Release pushes an
 * instance back only if its type already has a pool. Initialize must run before either call, and
 * OnQuitGame drops every pool.
 */
using System;
using System.Collections.Generic;
using GARMERO.GameProgress;
using UnityEngine;


    [CreateAssetMenu(fileName = "ScriptableObjectManager", menuName = "GARMEROFrame/Manager/ScriptableObjectManager")]
    public class ScriptableObjectManager : ManagerBase<ScriptableObjectManager>
    {
        private Dictionary<Type, object> _pools;

        public T Spawn<T>(T template) where T : ScriptDataBase
        {
            // The key is the runtime type, so a derived template gets its own pool even when T is
            // a base type.
            Type type = template.GetType();
            if (!_pools.ContainsKey(type))
            {
                _pools[type] = new ScriptableObjectPool<T>(template);
            }
            return (_pools[type] as ScriptableObjectPool<T>).GetObject();
        }

        public void Release<T>(T obj) where T : ScriptDataBase
        {
            Type type = obj.GetType();
            // Objects whose type was never spawned are ignored, not pooled.
            if (_pools.ContainsKey(type))
            {
                (_pools[type] as ScriptableObjectPool<T>).ReturnObject(obj);
            }
        }

        public override void Tick()
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            _pools = new Dictionary<Type, object>();

        }

        public override void OnQuitGame()
        {
            if (_pools != null)
            {
                foreach (var pool in _pools)
                {
                    (pool.Value as IDisposable)?.Dispose();
                }
                _pools.Clear();
                _pools = null;
            }
            
        }
    }

    public class ScriptableObjectPool<T> where T : ScriptDataBase
    {
        private readonly Stack<T> _objects;
        private readonly Type _type;

        public ScriptableObjectPool(T template)
        {
            _type = template.GetType();
            _objects = new Stack<T>();
        }

        public T GetObject()
        {
            if (_objects.Count > 0)
            {
                return _objects.Pop();
            }
            // A new instance is built from the stored type, so the template's field values are not
            // copied into it.
            return ScriptableObject.CreateInstance(_type) as T;
        }

        public void ReturnObject(T obj)
        {
            _objects.Push(obj);
        }
    }
