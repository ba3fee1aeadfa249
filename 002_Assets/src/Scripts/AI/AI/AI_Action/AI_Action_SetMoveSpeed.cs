/*
 * On start, hands TryGetInterfaceRunAction a lambda that passes Speed to the IWalkAble's
 * SetDirection.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;


[TaskCategory("Ai")]
public class AI_Action_SetMoveSpeed : Action
{
    public Vector3 Speed;

    public override void OnStart()
    {
        base.OnStart();
        gameObject.TryGetInterfaceRunAction<IWalkAble>((move) => { move.SetDirection(Speed); });
    }
}
