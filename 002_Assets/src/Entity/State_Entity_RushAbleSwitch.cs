/*
 * Sets the entity's IRushAble enabled flag to EnterRushState on entry and to ExitRushState on
 * exit. Disabling the behaviour also applies ExitRushState, so the exit value holds even without
 * an OnExit call.
 */
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Entity_RushAbleSwitch : StateMatchineBase
    {
        public bool EnterRushState = true;
        public bool ExitRushState = true;


        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnter(animator, stateInfo, layerIndex);
            SetEnable(EnterRushState);
        }

        public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnExit(animator, stateInfo, layerIndex);
            SetEnable(ExitRushState);
        }

        void SetEnable(bool state)
        {
            // With no entity bound there is nothing to switch.
            if (_gameObject == null)
                return;
            _gameObject.GetInterface<IRushAble>().SetEnbale(state);
        }

        private void OnDisable()
        {
            SetEnable(ExitRushState);
        }
    }
}
