/*
 * Switches the owner's fly or walk controller when the task starts, picked by MoveType. IsOpen
 * chooses ControllerState.All, and otherwise ControllerState.OnlyY. OnUpdate succeeds at once, so
 * the task finishes on its first tick.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;

[TaskCategory("Ai")]
public class AI_Action_OpenMovement : Action
{
    public bool IsOpen;
    public MoveType MoveType;

    public override void OnStart()
    {
        // A MoveType other than Fly or Walk falls through both branches, so no controller is
        // touched.
        if (MoveType == MoveType.Fly)
        {
            if (IsOpen)
            {
                gameObject.GetInterface<IFlyAble>().EnableMovement(ControllerState.All);
            }
            else
            {
                gameObject.GetInterface<IFlyAble>().EnableMovement(ControllerState.OnlyY);
            }
        }
        else if (MoveType == MoveType.Walk)
        {
            if (IsOpen)
            {
                gameObject.GetInterface<IWalkAble>().EnableMovement(ControllerState.All);
            }
            else
            {
                gameObject.GetInterface<IWalkAble>().EnableMovement(ControllerState.OnlyY);
            }
        }
    }
    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }
}
