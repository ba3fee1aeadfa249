/*
 * Changes clothing on the owner object: the enter suit is worn on entry, and on end the enter suit
 * is worn again before the exit suit is removed.
 */
using UnityEngine;
using Utility;

public class State_Common_WearSkin : StateMatchineBase
{
    public WearSkinData OnEnterWearSuit;
    public WearSkinData OnExitWearSuit;
    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _gameObject.WearClothes(OnEnterWearSuit);
    }

    public override void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _gameObject.WearClothes(OnEnterWearSuit);
        _gameObject.RemoveClothes(OnExitWearSuit);
    }
}
