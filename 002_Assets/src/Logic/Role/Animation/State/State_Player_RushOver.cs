/*
 * Caches the owner's rush interface on entry and tells it the rush is over when the state ends, so
 * OnEnd relies on OnEnter having run first.
 */
using UnityEngine;

public class State_Player_RushOver : StateMatchineMultiBase
{
    private IRushAble _rushAble;
    protected override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _rushAble = this._gameObject.GetInterface<IRushAble>();
    }

    protected override void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnd(animator, stateInfo, layerIndex);
        _rushAble.RushOver();
    }
}
