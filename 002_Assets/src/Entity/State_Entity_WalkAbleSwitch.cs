/*
 * Enables or disables entity movement through IWalkAble on entry and exit, following the
 * EnterWalkState and ExitWalkState flags. Disabling the behaviour re-applies the exit value.
 */
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Entity_WalkAbleSwitch : StateMatchineBase
    {
        public bool EnterWalkState = true;
        public bool ExitWalkState = true;
        public int permission = 2;//1是普通,2是特殊情况

        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnter(animator, stateInfo, layerIndex);
            SetEnable(EnterWalkState);
        }

        public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnExit(animator, stateInfo, layerIndex);
            SetEnable(ExitWalkState);
        }

        void SetEnable(bool state)
        {
            if (_gameObject == null)
                return;

            // True maps to EnableControllerState and false to DisableControllerState, and each
            // request is passed together with this state's permission value.
            if (state)
            {
                _gameObject.GetInterface<IWalkAble>().EnableMovement(ControllerState.EnableControllerState, permission);
            }
            else
            {
                _gameObject.GetInterface<IWalkAble>().EnableMovement(ControllerState.DisableControllerState, permission);
            }
        }

        private void OnDisable()
        {
            SetEnable(ExitWalkState);
        }
    }
}
