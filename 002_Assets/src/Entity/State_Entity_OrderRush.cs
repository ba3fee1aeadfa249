/*
 * Ties a rush to this animator state: entry caches IRushAble and calls BeginRush, and the end
 * calls RushOver on that same cached instance.
 */
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Entity_OrderRush : StateMatchineBase
    {
        IRushAble _rushAble;

        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnter(animator, stateInfo, layerIndex);
            _rushAble = _gameObject.GetInterface<IRushAble>();
            _rushAble.BeginRush();
        }

        public override void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnd(animator, stateInfo, layerIndex);
            _rushAble.RushOver();
        }
    }
}
