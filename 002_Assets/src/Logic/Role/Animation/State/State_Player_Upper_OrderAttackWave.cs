/*
 * Handles letting go of a held upper-body charge. Once the melee input is released, it plays the
 * follow-up animation for the latest progress threshold that the state's normalized time has
 * reached. The check runs on entry, on each update and on exit, and acts on a release at most once
 * per visit. While a wound, caught or die buff is present, it plays "hold_gun_idle" instead and
 * leaves the latch unset.
 */
using System.Collections.Generic;
using UnityEngine;

public class State_Player_Upper_OrderAttackWave : StateMatchinePlayAnimationBase
{
    private bool isTriggerWave = false;
    
    [SerializeField]
    private List<PrograssEvent> _prograssEvents;
    
    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        OrderChargeAttack();
    }

    public override void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnUpdate(animator, stateInfo, layerIndex);
        OrderChargeAttack();
    }

    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnExit(animator, stateInfo, layerIndex);
        // Checked once more before the latch is cleared, so a release seen only on the exit frame
        // is still acted on.
        OrderChargeAttack();
        isTriggerWave = false;
    }

    private void OrderChargeAttack()
    {
        if (isTriggerWave) return;
        if (_gameObject.HasBuff(BuffType.Buff_PlayerWound)
            ||_gameObject.HasBuff(BuffType.Buff_PlayerBeCatched)
            ||_gameObject.HasBuff(BuffType.Buff_PlayerDie))
        {
            if (_PlayerAnimation != null) _PlayerAnimation.PlayAnimation("hold_gun_idle");
            return;
        }
        if (GameEntry.InputManager.PlayerInput.IsMelee) return;
        // Walks thresholds from last to first and plays the first one reached, so entries must be
        // in ascending normalizedTime order; for example, thresholds 0.3 and 0.7 at time 0.5 skip
        // 0.7 and play the 0.3 entry.
        for (var i = _prograssEvents.Count - 1; i >= 0; --i)
        {
            if (_animator.GetCurrentAnimatorStateInfo(SelfLayer).normalizedTime >= _prograssEvents[i].normalizedTime)
            {
                _PlayerAnimation.PlayAnimation(_prograssEvents[i].trigger_animation);
                break;
            }
        }

        // Set even when no threshold was reached, so an early release plays nothing and is not
        // rechecked this visit.
        isTriggerWave = true;
    }

    [System.Serializable]
    private struct PrograssEvent
    {
        public float normalizedTime;
        public string trigger_animation;
    }
}
