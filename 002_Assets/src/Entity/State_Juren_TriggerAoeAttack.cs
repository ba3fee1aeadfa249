/*
 * On entering the state, tells the entity's role tool to reload and fire its area attack.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Juren_TriggerAoeAttack : StateMatchineMultiBase
    {
        protected override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnter(animator, stateInfo, layerIndex);
            _gameObject.ToolRole().AoeReloadAndAttack();
        }
    }
}
