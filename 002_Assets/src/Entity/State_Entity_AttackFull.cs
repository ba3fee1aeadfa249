/*
 * Wraps a full attack state: entering starts the melee attack's shake and ending stops it. Both
 * calls are skipped when the weapon slots hold no IMeleeAttack.
 */
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Entity_AttackFull : StateMatchinePlayAnimationBase
    {
        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnter(animator, stateInfo, layerIndex);
            _gameObject.GetInterface<IWeaponSlots>().GetAttackByType<IMeleeAttack>()?.AttackShakeBegin();
        }

        public override void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnd(animator, stateInfo, layerIndex);
            _gameObject.GetInterface<IWeaponSlots>().GetAttackByType<IMeleeAttack>()?.AttackShakeEnd();
            Debug_M.Log("State_Entity_FullAttack Cancle");
        }
    }
}
