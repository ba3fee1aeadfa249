/*
 * On every update while in this state, any player input press cuts it short by playing "idle" on
 * animator layer 2.
 */
using UnityEngine;

public class State_Player_InterruptGetattack :StateMatchineBase
{
    public override void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnUpdate(animator, stateInfo, layerIndex);
        if (GameEntry.InputManager.PlayerInput.IsAnyPress)
        {
            animator.Play("idle", 2);
        }
    }
}
