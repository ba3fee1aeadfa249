/*
 * Contract for UI that receives a list of UIButtonData entries.
 */
using System.Collections.Generic;

namespace BelmeLix.UI
{
    public interface IUIButtons : IInterface
    {
        void SetButtons(List<UIButtonData> button);
    }
}
