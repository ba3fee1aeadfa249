/*
 * Lets an implementer receive a data object of type T in one call.
 */
namespace GARMERO.Data
{
    public interface IBindData<T>: IInterface
    {
        void BindData(T data);
    }
}
