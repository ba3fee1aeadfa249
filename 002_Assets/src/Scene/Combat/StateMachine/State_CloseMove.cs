/*
 * Blocks player input while this animator state plays, turning it off on entry and back on at
 * exit.
 */
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_CloseMove : StateMatchineBase
    {
        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnter(animator, stateInfo, layerIndex);
            ManagerBase<InputManager>.Instance.SetPlayerInputEnable(ControllerState.DisableControllerState);
        }

        public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnExit(animator, stateInfo, layerIndex);
            ManagerBase<InputManager>.Instance.SetPlayerInputEnable(ControllerState.EnableControllerState);
        }

        /// <summary>
        /// Turns input back on if the behaviour is disabled, in case the state never exits. The
        /// null check skips this once the input manager instance is gone.
        /// </summary>
        private void OnDisable()
        {
            if (ManagerBase<InputManager>.Instance != null)
            {
                ManagerBase<InputManager>.Instance.SetPlayerInputEnable(ControllerState.EnableControllerState);
            }
        }
    }
}
