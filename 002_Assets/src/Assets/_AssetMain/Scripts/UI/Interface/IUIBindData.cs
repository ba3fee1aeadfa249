/*
 * Contract for a UI element that receives a data object of generic type T, extending the shared
 * IInterface base.
 */
using UnityEngine;

namespace BelmeLix.UI
{
    public interface IUIBindData<T> : IInterface
    {
        void BindData(T data);
    }
}
