/*
 * Contract for UI that receives a UIData object through SetDefaultData.
 */
using GARMERO.Item;

namespace BelmeLix.UI
{
    public interface IUIDefault : IInterface
    {
        void SetDefaultData(UIData uiData);
    }
}
