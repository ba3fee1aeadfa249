/*
 * Declares applying one UIButtonData to a button.
 */
namespace GARMERO.UI
{
    public interface IUIButton: IInterface
    {
        void SetButton(UIButtonData buttonData);
    }
}
