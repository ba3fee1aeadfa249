/*
 * Behavior-tree action that waits a random time between idleTime.x and idleTime.y while easing all
 * movement directions to zero, then returns Success.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using DG.Tweening;
using UnityEngine;
[TaskCategory("Ai")]

public class AI_Action_Idle : Action
{
    IMovement[] _movements;
    public Vector2 idleTime;
    float needIdleTime;
    public override void OnAwake()
    {
        base.OnAwake();
        _movements = gameObject.GetInterfaces<IMovement>();
    }
    public override void OnStart()
    {
        needIdleTime = Random.Range(idleTime.x, idleTime.y);
    }

    public override TaskStatus OnUpdate()
    {
        if (needIdleTime <= 0)
        {
            return TaskStatus.Success;
        }
        for (int i = 0; i < _movements.Length; i++)
        {
            // Each frame moves the direction 15% of the way toward zero and snaps it to zero once
            // its squared length is at most 0.05, which is a length under about 0.22.
            _movements[i].SetDirection(Vector3.Lerp(_movements[i].GetDirection(), Vector3.zero, 0.15f));
            if (_movements[i].GetDirection().sqrMagnitude <= 0.05f)
            {
                _movements[i].SetDirection(Vector3.zero);
            }
        }
        needIdleTime -= Time.deltaTime;
        return TaskStatus.Running;
    }
}
