/*
 * Static per-type pool of IReference objects. Acquire pops a cached instance of the exact type T
 * or constructs a new one. Release calls Clear and pushes the object onto the stack for its
 * runtime type. The most recently released object is reused first.
 */
using System;
using System.Collections.Generic;

namespace GARMERO.Pool
{
    /// <summary>
    /// 引用池:按类型缓存可复用的普通对象,归还时调用 Clear
    /// </summary>
    public static class ReferencePool
    {
        private static readonly Dictionary<Type, Stack<IReference>> _pools = new Dictionary<Type, Stack<IReference>>();

        /// <summary>
        /// 严格检查:重复归还时报错
        /// </summary>
        public static bool EnableStrictCheck { get; set; }

        public static T Acquire<T>() where T : class, IReference, new()
        {
            if (_pools.TryGetValue(typeof(T), out var pool) && pool.Count > 0)
            {
                return (T)pool.Pop();
            }
            return new T();
        }

        public static void Release(IReference reference)
        {
            if (reference == null)
            {
                throw new ArgumentNullException(nameof(reference));
            }
            if (!_pools.TryGetValue(reference.GetType(), out var pool))
            {
                pool = new Stack<IReference>();
                _pools[reference.GetType()] = pool;
            }
            // This Contains scan is linear and runs only with EnableStrictCheck on; with it off, a
            // second release pushes the same object again.
            if (EnableStrictCheck && pool.Contains(reference))
            {
                throw new InvalidOperationException("The reference has been released.");
            }
            reference.Clear();
            pool.Push(reference);
        }

        public static void ClearAll()
        {
            // Drops every cached object; later Acquire calls construct new ones.
            _pools.Clear();
        }
    }
}
