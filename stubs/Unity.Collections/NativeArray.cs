// Stand-in for Unity.Collections: NativeArray over a managed array (IsCreated until disposed), Allocator, [ReadOnly].
using System;

namespace Unity.Collections
{
    public enum Allocator
    {
        Invalid,
        None,
        Temp,
        TempJob,
        Persistent
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property)]
    public sealed class ReadOnlyAttribute : Attribute
    {
    }

    public struct NativeArray<T> : IDisposable where T : struct
    {
        private T[] m_Buffer;

        /// <summary>
        /// The allocator is ignored here and the elements go into a managed array, while Unity
        /// allocates native memory with it.
        /// </summary>
        public NativeArray(int length, Allocator allocator)
        {
            m_Buffer = new T[length];
        }

        public bool IsCreated => m_Buffer != null;
        public int Length => m_Buffer?.Length ?? 0;

        public T this[int index]
        {
            get => m_Buffer[index];
            set => m_Buffer[index] = value;
        }

        public void Dispose()
        {
            if (m_Buffer == null) throw new ObjectDisposedException("The NativeArray is already disposed.");
            m_Buffer = null;
        }
    }
}
