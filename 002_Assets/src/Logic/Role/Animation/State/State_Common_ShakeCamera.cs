/*
 * On entering the state, asks the camera logic singleton to shake with the assigned data, centred
 * on the owner transform's position.
 */
using GARMERO;
using UnityEngine;

public class State_Common_ShakeCamera : StateMatchineMultiBase
{
    public CameraShakeData ShakeData;

    protected override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
        LogicSingleton<Logic_Camera>.Instance.ShakeCamera(ShakeData, _transform.position); 
    }
}
