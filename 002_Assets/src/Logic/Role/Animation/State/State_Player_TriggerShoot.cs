/*
 * On entry, fires a shot through the owner's role tool.
 */
using UnityEngine;

public class State_Player_TriggerShoot : StateMatchineBase
{
    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _gameObject.ToolRole().Shoot();
    }
}
