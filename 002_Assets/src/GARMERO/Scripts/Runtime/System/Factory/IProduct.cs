namespace GARMERO.Factory
{
    /// <summary>
    /// 产品
    /// </summary>
    public interface IProduct
    {
    }
}
