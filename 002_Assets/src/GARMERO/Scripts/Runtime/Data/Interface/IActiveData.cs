/*
 * Declares a typed data slot that an implementer exposes for reading and replacing.
 */
namespace GARMERO.Data
{
    public interface IActiveData<T> : IInterface
    {
        T ActiveData { get; set; }
    }
}
