/*
 * On entering the state, plays the sound at the animator's position and shakes the camera from the
 * owner transform, skipping whichever field is null.
 */
using GARMERO;
using UnityEngine;

public class State_Common_ShakeAndPlaySound : StateMatchineMultiBase
{
    public SoundDataNormal Sound;
    public CameraShakeData ShakeData;

    protected override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
        Sound?.PlaySound(animator.transform.position,1,_gameObject);
        ShakeData?.Shake(_transform.position);
    }
}
