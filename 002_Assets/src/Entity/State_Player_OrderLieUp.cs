/*
 * Counterpart to lying down. On enter it zeroes the animator speed float and subscribes to
 * squat-cancel input, which clears the lie bool; exit removes the handler.
 */
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Player_OrderLieUp : StateMatchinePlayAnimationBase
    {
        PlayerInputWrapper _playerInput;

        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnter(animator, stateInfo, layerIndex);
            // Caches this animator so that LieUp can set the bool from inside the input callback.
            _animator = animator;
            _playerInput = GameEntry.InputManager.PlayerInput;
            _playerInput.onSquatCancle += LieUp;

            _animator.SetFloat("speed", 0);
        }

        public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnExit(animator, stateInfo, layerIndex);
            _playerInput.onSquatCancle -= LieUp;
        }

        void LieUp()
        {
            _animator.SetBool("lie", false);
        }
    }
}
