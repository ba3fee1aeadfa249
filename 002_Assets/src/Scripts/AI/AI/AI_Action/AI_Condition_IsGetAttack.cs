/*
 * Succeeds once the owner has been hit while the task is active, and fails before that. It
 * subscribes to OnGetAttack in OnStart and unsubscribes in OnEnd.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;


[TaskCategory("Ai")]
public class AI_Condition_IsGetAttack : Conditional
{
    IGetAttackAble igeGetAttackAble;
    /// <summary>
    /// Set to true by onGetattack, and no code in this class sets it back to false. Once hit, this
    /// task instance keeps succeeding.
    /// </summary>
    bool getAttack;
    public override void OnStart()
    {
        base.OnStart();
        igeGetAttackAble = gameObject.GetInterface<IGetAttackAble>();
        igeGetAttackAble.OnGetAttack += onGetattack;

    }

    public override void OnEnd()
    {
        base.OnEnd();
        igeGetAttackAble.OnGetAttack -= onGetattack;

    }

    public override TaskStatus OnUpdate()
    {
        if (getAttack)
        {
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;
        }
    }

    private void onGetattack(DamageInfo damageInfo)
    {
        getAttack = true;
    }
}
