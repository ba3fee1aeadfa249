/*
 * When the state ends, fires a charged shot whose charge value is the animator float named by
 * ChargeParams, read through the player animation.
 */
using UnityEngine;

public class State_Player_TriggerChargeShoot : StateMatchinePlayAnimationBase
{
    public string ChargeParams;
    public override void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnd(animator, stateInfo, layerIndex);
        _gameObject.ToolRole().ChargeShoot(_PlayerAnimation.GetFloatAnimation(ChargeParams));
    }
}
