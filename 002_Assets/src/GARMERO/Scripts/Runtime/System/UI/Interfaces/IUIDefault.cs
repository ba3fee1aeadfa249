/*
 * Declares applying default UIData to an UI element.
 */
using GARMERO.Item;

namespace GARMERO.UI
{
    public interface IUIDefault: IInterface
    {
        void SetDefaultData(UIData uiData);
    }
}
