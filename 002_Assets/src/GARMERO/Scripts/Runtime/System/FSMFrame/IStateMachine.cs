/*
 * Declares a clearable state machine that switches state either by a generic type or by a Type
 * object, updates, and returns its current state.
 */
using System;
using GARMERO.Pool;

namespace GARMERO.FSM
{
    public interface IStateMachine : IReference
    {
        /// <summary>
        /// 切换状态
        /// </summary>
        /// <typeparam name="T"></typeparam>
        void ChangeState<T>() where T : IState, new();

        void ChangeState(Type stateClassName);

        void Update();
        
        IState GetCurrentState();
    }
}
