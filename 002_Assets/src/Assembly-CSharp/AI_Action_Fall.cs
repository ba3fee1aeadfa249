/*
 * Behavior-tree task that switches the walker to 3D movement, casts one ray to find the ground,
 * then moves the agent down until it is within 0.2 of that point.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using DG.Tweening;
using UnityEngine;
[TaskCategory("Ai")]

public class AI_Action_Fall : Action
{
    public RayData FindGroundRay;
    Vector3 groundPoint;
    public float fallSpeed = 1;
    public override void OnStart()
    {
        base.OnStart();
        gameObject.TryGetInterfaceRunAction<IWalkAble>((walkAble) =>
        {
            walkAble.EnableMovement(ControllerState._3D, 1);
        });
        FindGroundRay.Shoot3DGetNear(transform.localPosition, out RayHitData hitData);

        groundPoint = hitData.HitPoint;
    }

    public override TaskStatus OnUpdate()
    {
        transform.localPosition += Vector3.down * Time.deltaTime * fallSpeed;
        // Example: at fallSpeed 1 and 60 frames per second each frame drops about 0.0167, so
        // starting 1 unit above the ground the task succeeds after roughly 48 frames.
        if (transform.localPosition.y - groundPoint.y <= 0.2f)
        {
            return TaskStatus.Success;
        }
        return TaskStatus.Running;
    }
}
