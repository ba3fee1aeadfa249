/*
 * Contract for UI that receives a UITimeData value through SetTime.
 */
namespace BelmeLix.UI
{
    public interface IUITime : IInterface
    {
        void SetTime(UITimeData time);
    }
}
