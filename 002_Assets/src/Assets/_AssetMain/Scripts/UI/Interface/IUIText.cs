/*
 * Contract for UI that receives a plain string through SetText.
 */
namespace BelmeLix.UI
{
    public interface IUIText : IInterface
    {
        void SetText(string text);
    }
}
