/*
 * Declares Clear, the single call that IState and IStateMachine inherit.
 */
using Cysharp.Threading.Tasks;

namespace GARMERO.Pool
{
    public interface IReference
    {
        void Clear();
    }
}
