/*
 * While the state is active, a squat-start input sets the animator bool lie to true. The handler
 * is subscribed on enter and unsubscribed on exit, so it reacts only in this state.
 */
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Player_OrderLie : StateMatchinePlayAnimationBase
    {
        PlayerInputWrapper _playerInput;

        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnter(animator, stateInfo, layerIndex);
            _playerInput = GameEntry.InputManager.PlayerInput;
            _playerInput.onSquatStart += Lie;
        }

        public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnExit(animator, stateInfo, layerIndex);
            _playerInput.onSquatStart -= Lie;
        }


        void Lie()
        {
            _animator.SetBool("lie", true);
        }
    }
}
