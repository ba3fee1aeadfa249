/*
 * Declares a product that creates data of type T, a ScriptDataBase, from an int id.
 */
using GARMERO.Factory;
using GARMERO.GameProgress;

namespace TalvoLin
{
    public interface IProductSo<T> : IProduct where T: ScriptDataBase
    {
        T Create(int id);
    }
}
