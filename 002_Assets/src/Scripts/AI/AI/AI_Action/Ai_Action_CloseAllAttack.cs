/*
 * On start, calls AttackStop on each attack returned by the owner's IWeaponSlots.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;


[TaskCategory("Ai/Switch")]
public class AI_Action_CloseAllAttack : Action
{

    public override void OnStart()
    {
        base.OnStart();
        var  attacks =  gameObject.GetInterface<IWeaponSlots>().GetAttacks();
        // A null or empty array skips the loop, so an owner with no attacks stops nothing.
        if (attacks != null && attacks.Length > 0)
        {
            for (int i = 0, i_max = attacks.Length; i < i_max; i++)
            {
                attacks[i].AttackStop();
            }
        }
    }
}
