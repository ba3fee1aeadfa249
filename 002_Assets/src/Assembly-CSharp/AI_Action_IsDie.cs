/*
 * Behavior-tree action that stays Running until the object's IDieAble reports death, then returns
 * Success, so the tree can wait on death.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
[TaskCategory("Ai")]

public class AI_Action_IsDie : Action
{
    IDieAble iDieAble;
    public override void OnStart()
    {
        base.OnStart();
        iDieAble = gameObject.GetInterface<IDieAble>();
    }

    public override TaskStatus OnUpdate()
    {
        if (iDieAble.IsDie)
        {
            return TaskStatus.Success;
        }
        return TaskStatus.Running;
    }
}
