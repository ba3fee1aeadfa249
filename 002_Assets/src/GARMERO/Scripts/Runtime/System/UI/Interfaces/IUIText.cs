/*
 * Declares setting the text shown by an UI element.
 */
namespace GARMERO.UI
{
    public interface IUIText: IInterface
    {
        void SetText(string text);
    }
}
