/*
 * When the state ends, calls PickSomeThingAround with the combat item layer mask, the entity's
 * current position and 1f.
 */
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Entity_Pick : StateMatchineBase
    {
        public override void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnd(animator, stateInfo, layerIndex);
            _gameObject.ToolItem().PickSomeThingAround(Combat.CombatManager.GetItemLayerMask(), _transform.position, 1f);
        }
    }
}
