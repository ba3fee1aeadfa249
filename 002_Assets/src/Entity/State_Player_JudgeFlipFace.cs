/*
 * Turns face-flip judging on for an entity while this animator state plays: entering opens it and
 * leaving closes it, through the IFlipAble interface on the attached object.
 */
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Player_JudgeFlipFace : StateMatchineBase
    {
        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Objects without IFlipAble are skipped, so the state has no effect on them.
            if (_gameObject.TryGetInterface<IFlipAble>(out var flipAble))
            {
                flipAble.OpenJudgeFlip();
            }
        }

        public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (_gameObject.TryGetInterface<IFlipAble>(out var flipAble))
            {
                flipAble.CloseJudgeFlip();
            }
        }
    }

}
