/*
 * Declares hooks for an object going back into a pool and coming out of it.
 */
namespace GARMERO.Pool
{
    public interface IObjectPool
    {
        void OnBackToPool();
        
        void GetFromPool();
    }
}
