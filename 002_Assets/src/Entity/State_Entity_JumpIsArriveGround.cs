/*
 * Polls the entity's IJumpAble on each update and, once it reports being on the ground, asks
 * IPlayAnimation to play onGroundName, so landing hands off to that animation.
 */
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Entity_JumpIsArriveGround : StateMatchineBase
    {
        IJumpAble iJumpAble;

        public string onGroundName;

        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            iJumpAble = _gameObject.GetInterface<IJumpAble>();
        }

        public override void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (iJumpAble.IsOnGround())
            {
                _gameObject.GetInterface<IPlayAnimation>().PlayAnimation(onGroundName);
            }
        }
    }
}
