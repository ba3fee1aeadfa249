/*
 * Contract for UI that receives a UIColorData value through SetColor.
 */
namespace BelmeLix.UI
{
    public interface IUIColor : IInterface
    {
        void SetColor(UIColorData color);
    }
}
