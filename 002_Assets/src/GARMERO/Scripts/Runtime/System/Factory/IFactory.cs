/*
 * Declares a factory that creates products by type; T must be a class implementing IProduct.
 */
namespace GARMERO.Factory
{
    /// <summary>
    /// 生产者
    /// </summary>
    public interface IFactory
    {
        T Create<T>() where T : class, IProduct;
    }
}
