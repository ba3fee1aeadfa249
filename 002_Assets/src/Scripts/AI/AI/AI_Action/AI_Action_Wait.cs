/*
 * Reports Inactive on every update, so it never returns Success or Failure itself.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;


[TaskCategory("Ai/Juren")]
public class AI_Action_Wait : Action
{
    public override TaskStatus OnUpdate()
    {
       return TaskStatus.Inactive;
    }
}
