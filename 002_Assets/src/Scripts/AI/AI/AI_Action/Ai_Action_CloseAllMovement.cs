/*
 * On its update, passes ControllerState.OnlyY to EnableMovement on every IMovement of the object,
 * then succeeds.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;


[TaskCategory("Ai/BoolAnimation")]
public class Ai_Action_CloseAllMovements : Action
{

    public override TaskStatus OnUpdate()
    {
        // The components are fetched fresh on each update rather than cached.
        var allMovements = gameObject.GetInterfaces<IMovement>();
        foreach(var mov in allMovements)
        {
            mov.EnableMovement(ControllerState.OnlyY);
        }

        return TaskStatus.Success;
    }
}
