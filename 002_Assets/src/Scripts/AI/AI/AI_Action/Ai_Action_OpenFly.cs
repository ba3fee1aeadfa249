/*
 * On its update, passes ControllerState.All to the IFlyAble or IWalkAble, chosen by MoveType, and
 * succeeds. Any other MoveType makes no call but still succeeds.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;


[TaskCategory("Ai/BoolAnimation/Fly")]
public class Ai_Action_OpenFly : Action
{
    public MoveType MoveType;


    public override TaskStatus OnUpdate()
    {
        if (MoveType == MoveType.Fly)
        {
            gameObject.GetInterface<IFlyAble>().EnableMovement(ControllerState.All);
          
        }
        else if(MoveType == MoveType.Walk)
        {
            gameObject.GetInterface<IWalkAble>().EnableMovement(ControllerState.All);
          
        }

        return TaskStatus.Success;
    }
}
