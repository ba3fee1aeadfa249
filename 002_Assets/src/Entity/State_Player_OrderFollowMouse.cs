/*
 * State behaviour whose enter and exit only call the base behaviour and add nothing of their own.
 */
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Player_OrderFollowMouse : StateMatchineBase
    {
        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnter(animator, stateInfo, layerIndex);
        }

        public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnExit(animator, stateInfo, layerIndex);

        }
    }
}
