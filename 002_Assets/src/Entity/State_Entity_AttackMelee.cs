/*
 * Drives a melee hit window from an animator state. Entering looks up the IMeleeAttack in the
 * weapon slots, starts it and plays the optional sound at the entity's position. End, interrupt
 * and disable each stop it.
 */
using GARMERO.GameProgress;
using UnityEngine;

namespace GARMERO.Entity
{
    public class State_Entity_AttackMelee : StateMatchineMultiBase
    {
        public SoundData SoundData;


        /// <summary>
        /// Cached on enter so that end, interrupt and disable all stop the same attack that was
        /// started.
        /// </summary>
        IMeleeAttack imelee;

        protected override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnter(animator, stateInfo, layerIndex);
            imelee = _gameObject.GetInterface<IWeaponSlots>().GetAttackByType<IMeleeAttack>();
            imelee?.AttackStart();

            SoundData?.PlaySound(_gameObject.transform.position);

        }

        protected override void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnd(animator, stateInfo, layerIndex);
            imelee?.AttackStop();
        }

        protected override void OnInterrupt(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnInterrupt(animator, stateInfo, layerIndex);
            imelee?.AttackStop();
        }

        private void OnDisable()
        {
            // With no entity bound there is nothing to stop.
            if (_gameObject == null)
                return;
            imelee?.AttackStop();
        }
    }
}
