/*
 * Plays the charge animation once per visit to this state, as soon as the melee input is held. The
 * check runs on entry and on every update.
 */
using UnityEngine;

public class State_Player_Upper_OrderAttackCharge : StateMatchinePlayAnimationBase
{
    public string AnimationName = "upper_attack_charge";
    /// <summary>
    /// Latches after the first trigger so the charge animation is not restarted every frame, and
    /// OnExit clears it so the next visit can trigger again.
    /// </summary>
    private bool isTriggerCharge = false;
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

    private void Charge()
    {
        if (isTriggerCharge) return;
        if (!GameEntry.InputManager.PlayerInput.IsMelee) return;
        // With no player animation the flag stays unset, so the check simply repeats on the next
        // update.
        if (_PlayerAnimation == null) return;
        _PlayerAnimation.PlayAnimation(AnimationName);
        isTriggerCharge = true;
    }
}
