// Stand-in for UnityEngine.InputSystem.Utilities.ReadOnlyArray: a read-only view of an array, as the Input System returns lists.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.InputSystem.Utilities
{
    public struct ReadOnlyArray<TValue> : IReadOnlyList<TValue>
    {
        private readonly TValue[] m_Array;

        /// <summary>
        /// Wraps a whole array only; the Input System's version can also view a slice by start and
        /// length.
        /// </summary>
        public ReadOnlyArray(TValue[] array)
        {
            m_Array = array;
        }

        public int Count => m_Array?.Length ?? 0;

        public TValue this[int index]
        {
            get
            {
                if (m_Array == null || index < 0 || index >= m_Array.Length) throw new ArgumentOutOfRangeException(nameof(index));
                return m_Array[index];
            }
        }

        public TValue[] ToArray() => m_Array == null ? Array.Empty<TValue>() : (TValue[])m_Array.Clone();

        public IEnumerator<TValue> GetEnumerator() => ((IEnumerable<TValue>)(m_Array ?? Array.Empty<TValue>())).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public static implicit operator ReadOnlyArray<TValue>(TValue[] array) => new ReadOnlyArray<TValue>(array);
    }
}
