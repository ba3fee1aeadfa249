/*
 * Removes the buff of type BuffName from the owner on start and succeeds on the first update.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;


[TaskCategory("Ai")]
public class AI_Action_RemoveBuff : Action
{
    public BuffType BuffName;
    public override void OnStart()
    {
        gameObject.RemoveBuff(BuffName);

    }

    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }
}
