/*
 * Lets a UI element receive its data object of type T through BindData.
 */
namespace GARMERO.UI
{
    public interface IUIBindData<T> : IInterface
    {
        void BindData(T data);
    }
}
