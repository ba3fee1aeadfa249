/*
 * Contract for UI that is handed a parameterless Action callback.
 */
using System;

namespace BelmeLix.UI
{
    public interface IUIOnClick : IInterface
    {
        void SetOnClick(Action callback);
    }
}
