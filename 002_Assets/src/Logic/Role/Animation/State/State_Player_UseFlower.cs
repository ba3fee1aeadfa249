/*
 * When the animator enters this state, the base entry logic runs, then the role object uses its
 * flower.
 */
using UnityEngine;

public class State_Player_UseFlower:StateMatchineBase
{
    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
        _gameObject.ToolRole().UseFlower();
    }

}
