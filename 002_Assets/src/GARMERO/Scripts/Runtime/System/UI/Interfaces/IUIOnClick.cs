/*
 * Declares setting a callback with no arguments for a click.
 */
using System;

namespace GARMERO.UI
{
    public interface IUIOnClick: IInterface
    {
        void SetOnClick(Action callback);
    }
}
