/*
 * Animator state behaviour that applies BuffData to the entity when the state is entered and
 * removes that same buff when the state ends, so the buff lasts only for this state.
 */
using UnityEngine;
using GARMERO.GameProgress;

namespace GARMERO.Entity
{
    public class State_Entity_AddBbuff : StateMatchineBase
    {
        public BuffData BuffData;

        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnter(animator, stateInfo, layerIndex);
            _gameObject.AddBuff(BuffData, null, null);
        }

        public override void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnd(animator, stateInfo, layerIndex);
            _gameObject.RemoveBuff(BuffData);
        }
    }
}
