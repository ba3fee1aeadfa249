/*
 * Disables the entity's movement controller when the state is entered and re-enables it when the
 * state ends, using the IWalkAble cached on enter for both calls.
 */
using GARMERO;
using UnityEngine;

namespace GARMERO.Entity
{
    /// <summary>
    /// 切换时关闭移动
    /// </summary>
    public class State_Entity_CloseMove : StateMatchineMultiBase
    {
        IWalkAble _walkAble;

        protected override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnter(animator, stateInfo, layerIndex);
            _walkAble = _gameObject.GetInterface<IWalkAble>();
            _walkAble.EnableMovement(ControllerState.DisableControllerState);
        }

        protected override void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnd(animator, stateInfo, layerIndex);
            _walkAble.EnableMovement(ControllerState.EnableControllerState);
        }
    }
}
