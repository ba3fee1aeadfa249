/*
 * On entry, logs the name of the entity's game object and the name of the animator's game object.
 */
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Entity_AttackTarget : StateMatchineBase
    {
        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnter(animator, stateInfo, layerIndex);
            Debug_M.Log("Self:" + _gameObject.name + ",animator:" + animator.gameObject.name);
        }
    }
}
