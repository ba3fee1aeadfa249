/*
 * On its update, sets the IFlyAble to ControllerState.OnlyY and succeeds.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;


[TaskCategory("Ai/BoolAnimation/Fly")]
public class Ai_Action_CloseFly : Action
{

    public override TaskStatus OnUpdate()
    {
        gameObject.GetInterface<IFlyAble>().EnableMovement(ControllerState.OnlyY);
        return TaskStatus.Success;
    }
}
