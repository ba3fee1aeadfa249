/*
 * Declares a state that can be cleared as an IReference, receives its machine through Init, and is
 * driven through Enter, Update and Exit.
 */
using GARMERO.Pool;
using Sirenix.OdinInspector;

namespace GARMERO.FSM
{

    public interface IState : IReference
    {
        void Init(IStateMachine stateMachine);
        
        void Enter();
        
        void Update();
        
        void Exit();
    }
}
