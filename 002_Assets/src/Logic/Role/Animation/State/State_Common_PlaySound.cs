/*
 * On entering the state, plays the assigned sound at the animator's position, passing 1 and the
 * owner object.
 */
using UnityEngine;

public class State_Common_PlaySound : StateMatchineBase
{
    public SoundDataNormal Sound;
    
    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
        this.Sound.PlaySound(animator.transform.position,1,_gameObject);
    }
}
