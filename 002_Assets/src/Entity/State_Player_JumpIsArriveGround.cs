/*
 * Player landing check: on each update, plays onGroundName once the jump component is on the
 * ground and the player is not rushing, so landing during a rush does not switch the animation.
 */
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Player_JumpIsArriveGround : StateMatchineBase
    {
        IJumpAble iJumpAble;
        IRushAble irush;

        public string onGroundName;

        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            iJumpAble = _gameObject.GetInterface<IJumpAble>();
            irush = _gameObject.GetInterface<IRushAble>();
        }

        public override void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (iJumpAble.IsOnGround() && !irush.IsRushing())
            {
                _gameObject.GetInterface<IPlayAnimation>().PlayAnimation(onGroundName);
            }
        }
    }
}
