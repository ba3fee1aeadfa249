/*
 * On entry, reloads the owner's shooting weapon, doing nothing if no shooting attack is found.
 */
using UnityEngine;

public class State_Player_TriggerReload:StateMatchineBase
{
    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _gameObject.GetInterface<IWeaponSlots>().GetAttackByType<IShootAble>()?.Reload();
    }
}
