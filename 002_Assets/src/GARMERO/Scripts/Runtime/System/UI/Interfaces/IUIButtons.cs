/*
 * Declares applying a list of UIButtonData to a set of buttons.
 */
using System.Collections.Generic;

namespace GARMERO.UI
{
    public interface IUIButtons: IInterface
    {
        void SetButtons(List<UIButtonData> button);
    }
}
