/*
 * Declares a value of type T with two events, one for changes and one for reads, so listeners can
 * react to either.
 */
using System;
using Sirenix.OdinInspector;
using Lean.Pool;

namespace GARMERO.Data
{
    /// <summary>
    /// 被修改时可以通过事件发送
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IVariable<T>: IInterface
    {
        T Value { get; set; }

        event Action<T> OnValueChanged;
        event Action<T> OnValueAccessed;
    }
}
