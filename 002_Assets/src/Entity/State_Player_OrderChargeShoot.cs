/*
 * Handles the release of a charged shot. While fire is held, it only advances the charge animator
 * float. On the first call after release, it picks the highest charge level reached by normalized
 * time and plays that level's animation. Being wounded, caught or dead instead cancels into
 * hold_gun_idle. A latch makes the release act once per pass and is cleared on exit.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GARMERO.Entity
{
    /// <summary>
    /// 枪蓄力
    /// </summary>
    public class State_Player_OrderChargeShoot : StateMatchinePlayAnimationBase
    {
        #region ChargeLevel
        /// <summary>
        /// Charge levels are searched from the end, so with thresholds listed in ascending order
        /// the highest one reached wins.
        /// </summary>
        [SerializeField]
        List<PrograssEvent> _prograssEvents;

        [System.Serializable]
        struct PrograssEvent
        {
            public float normalizedTime;
            public string trigger_animation;
        }

        #endregion
        public string ChargePargrams;
        bool isTriggerWave;
        public float Speed = 1f;

        protected override void OnEnterInit()
        {
            base.OnEnterInit();
            // An empty ChargePargrams turns off the float reset and the ramp.
            if (ChargePargrams.Length > 0)
                _PlayerAnimation.SetFloat(ChargePargrams, 0);
        }

        public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            OrderChargeAttack();
        }

        public override void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnUpdate(animator, stateInfo, layerIndex);

            OrderChargeAttack();
            if (ChargePargrams.Length > 0)
                _PlayerAnimation.SetFloat(ChargePargrams, _PlayerAnimation.GetFloatAnimation(ChargePargrams) + Time.deltaTime * Speed);
        }

        public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnExit(animator, stateInfo, layerIndex);

            // Evaluated once more before the latch is reset, so a release not yet handled still
            // triggers on exit.
            OrderChargeAttack();
            isTriggerWave = false;
        }


        void OrderChargeAttack()
        {
            if (isTriggerWave)
                return;

            if (_gameObject.HasBuff(BuffType.Buff_PlayerWound)
                || _gameObject.HasBuff(BuffType.Buff_PlayerBeCatched)
                || _gameObject.HasBuff(BuffType.Buff_PlayerDie))
            {
                if (_PlayerAnimation != null)
                    _PlayerAnimation.PlayAnimation("hold_gun_idle");
                return;
            }

            if (GameEntry.InputManager.PlayerInput.IsFire)
                return;

            for (int i = _prograssEvents.Count - 1; i >= 0; i--)
            {
                // Example: with thresholds 0.3 and 0.8 and a normalizedTime of 0.5, index 1 fails
                // and index 0 matches, so that level's animation plays. Below 0.3 nothing plays,
                // but the latch is still set.
                if (_animator.GetCurrentAnimatorStateInfo(SelfLayer).normalizedTime >= _prograssEvents[i].normalizedTime)
                {
                    _PlayerAnimation.PlayAnimation(_prograssEvents[i].trigger_animation);
                    break;
                }
            }

            isTriggerWave = true;
        }
    }

}
