/*
 * Declares showing a game message built from a value of any struct type.
 */
using GARMERO.Factory;

namespace GARMERO.Frame
{
    public interface IGameMessageManager
    {
        void Show<T>(T data) where T : struct;
    }
}
