/*
 * Wraps one value of type T and raises events around it. OnValueAccessed fires on every read, and
 * OnValueChanged fires only when a write differs from the stored value. Clear removes all
 * subscribers and resets the value to default(T).
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GARMERO.GameProgress;

namespace GARMERO.Data
{
    /// <summary>
    /// 体现数据中的可以直接获取数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Variable<T> : IVariable<T>, IInterface
    {
        [SerializeField] T _value;
        public event Action<T> OnValueChanged;
        public event Action<T> OnValueAccessed;
        public Variable(T defaultValue)
        {
            _value = defaultValue;
        }
        public T Value
        {
            get
            {
                OnValueAccessed?.Invoke(_value);
                return _value;
            }
            set
            {
                // Comparison uses the default comparer, so for example writing 5 over 5 raises no
                // event; reference types compare through their Equals.
                if (!EqualityComparer<T>.Default.Equals(value, _value))
                {
                    _value = value;
                    OnValueChanged?.Invoke(_value);
                }
            }
        }

        /// <summary>
        /// 监听的数量
        /// </summary>
        public int OnValueChangedCount => OnValueChanged?.GetInvocationList().Length ?? 0;
        public void Clear()
        {
            OnValueChanged = null;
            OnValueAccessed = null;
            _value = default(T);
        }
    }
}
