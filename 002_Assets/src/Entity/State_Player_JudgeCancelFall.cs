/*
 * While this state is active, listens for the player's jump-cancel input. When that input fires,
 * the player switches to the jumpfall animation and the jump is cancelled. The handler is removed
 * on exit, so it acts only during this state.
 */
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Player_JudgeCancelFall : StateMatchinePlayAnimationBase
    {
        IJumpAble ijumpAble;

        PlayerInputWrapper _playerInput;

        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            ijumpAble = _gameObject.GetInterface<IJumpAble>();
            _animator = animator;
            _playerInput = GameEntry.InputManager.PlayerInput;
            _playerInput.onJumpCancle += JumpCancel;
        }

        public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            _playerInput.onJumpCancle -= JumpCancel;
        }

        void JumpCancel()
        {
            _PlayerAnimation.PlayAnimation("jumpfall");
            ijumpAble.CancelJump();
        }
    }
}
