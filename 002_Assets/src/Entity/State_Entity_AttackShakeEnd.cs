/*
 * Ends the melee attack's shake once per pass through the state. OnEnd calls AttackShakeEnd and
 * sets isover, and OnExit calls it only when exit arrives without an end having run.
 */
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Entity_AttackShakeEnd : StateMatchinePlayAnimationBase
    {
        bool isover;
        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnter(animator, stateInfo, layerIndex);
            // Reset on every entry so a flag left from a previous pass cannot suppress the exit
            // call.
            isover = false;
        }

        public override void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnd(animator, stateInfo, layerIndex);
            _gameObject.GetInterface<IWeaponSlots>().GetAttackByType<IMeleeAttack>()?.AttackShakeEnd();
            isover = true;
        }

        public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnExit(animator, stateInfo, layerIndex);
            if (!isover)
                _gameObject.GetInterface<IWeaponSlots>().GetAttackByType<IMeleeAttack>()?.AttackShakeEnd();
        }
    }
}
