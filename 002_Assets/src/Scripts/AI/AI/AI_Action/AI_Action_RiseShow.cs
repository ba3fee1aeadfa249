/*
 * Plays a spawn-in rise. Movement is limited to Y, the agent is dropped 3 units below its position
 * and tweened back up over one second with DOTween. OnEnd restores full movement.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;
using DG.Tweening;


[TaskCategory("Ai")]
public class AI_Action_RiseShow : Action
{
    IWalkAble _walkAble;
    bool isArrive;
    public override void OnStart()
    {
        base.OnStart();
        isArrive = false;
        _walkAble = gameObject.GetInterface<IWalkAble>();
        _walkAble.EnableMovement(ControllerState.OnlyY);
        var target = transform.position;
        transform.position -= Vector3.up * 3;
        transform.DOMove(target, 1).OnComplete(() => { isArrive = true; });
    }

    public override TaskStatus OnUpdate()
    {
        if (isArrive)
        {
            // isArrive is set by the tween's OnComplete, after which the task reports Inactive.
            return TaskStatus.Inactive;
        }

        return TaskStatus.Running;
    }

    public override void OnEnd()
    {
        base.OnEnd();
        _walkAble.EnableMovement(ControllerState.All);
    }

}
