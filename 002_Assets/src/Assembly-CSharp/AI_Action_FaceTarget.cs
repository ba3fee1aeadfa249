/*
 * Behavior-tree task that, each tick, turns the agent toward the target it holds through
 * IHaveTarget and keeps it still; the target transform is read only once, in OnStart.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
[TaskCategory("Ai")]
public class AI_Action_FaceTarget : Action
{
    public TaskStatus ReturnRunning = TaskStatus.Running;
    Transform targetTransfom;
    IFlipAble _flipAble;
    IWalkAble _walkAble;
    IHaveTarget _ihaveTarget;
    public override void OnStart()
    {
        base.OnStart();
        _ihaveTarget = gameObject.GetInterface<IHaveTarget>();
        _walkAble = gameObject.GetInterface<IWalkAble>();
        targetTransfom = _ihaveTarget.GetTarget().transform;
        _flipAble = gameObject.GetInterface<IFlipAble>();
    }
    public override TaskStatus OnUpdate()
    {
        int targetFace = (int)Mathf.Sign(targetTransfom.position.x - transform.position.x);
        _flipAble.SetFace(targetFace);
        _walkAble.SetDirection(Vector3.zero);
        // Returns the configurable status, Running by default, so the task can hold indefinitely
        // or finish at once.
        return ReturnRunning;
    }
}
