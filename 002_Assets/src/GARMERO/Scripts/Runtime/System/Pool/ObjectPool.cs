/*
 * Holds a type name and a used count for one reference pool entry.
 */
namespace GARMERO.Pool
{
    public struct ReferencPoolData
    {
        public string type;
        public int UsedCount;
    }
}
