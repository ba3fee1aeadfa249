/*
 * Starts a charge attack from this state while fire is held. Charge runs on entry and on every
 * update, and plays AnimationName the first time fire is down. The isTriggerCharge latch stops
 * repeats until exit clears it.
 */
using UnityEngine;

namespace GARMERO.Entity
{
    /// <summary>
    /// 重拳蓄力
    /// </summary>
    public class State_Player_OrderAttackChargeLeftButton : StateMatchinePlayAnimationBase
    {
        public string AnimationName = "upper_attack_charge";
        bool isTriggerCharge;

        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnEnter(animator, stateInfo, layerIndex);
            Charge();
        }

        public override void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnUpdate(animator, stateInfo, layerIndex);
            Charge();
        }

        public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnExit(animator, stateInfo, layerIndex);
            isTriggerCharge = false;
        }


        void Charge()
        {
            // The latch is checked first, so input is not read again once the charge has
            // triggered.
            if (isTriggerCharge)
                return;

            if (!GameEntry.InputManager.PlayerInput.IsFire)
                return;

            // Without a player animation component the latch stays false, so a later update can
            // still trigger the charge.
            if (_PlayerAnimation == null)
                return;

            _PlayerAnimation.PlayAnimation(AnimationName);
            isTriggerCharge = true;
        }
    }

}
