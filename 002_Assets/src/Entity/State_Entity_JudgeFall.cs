/*
 * Switches to FallAnimation whenever the entity's jump component reports a fall speed below -0.5,
 * checked on every update of the state.
 */
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Entity_JudgeFall : StateMatchinePlayAnimationBase
    {
        IJumpAble iJumpAble;
        public string FallAnimation;

        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // If the lookup fails, the previously cached iJumpAble is kept; this override does not
            // call base OnEnter.
            if (_gameObject.TryGetInterface<IJumpAble>(out var jump))
            {
                iJumpAble = jump;
            }
        }

        public override void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (iJumpAble.GetFallSpeed() < -0.5f)
            {
                _PlayerAnimation.PlayAnimation(FallAnimation);
            }
        }
    }
}
