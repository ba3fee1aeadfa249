/*
 * Moves the transform directly along JumpDiretion for JumpTime seconds. The walk controller is set
 * to ControllerState.OnlyY on start and again in OnEnd.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;


[TaskCategory("Ai/Juren")]
public class Ai_Action_JumpUp : Action
{
    public Vector3 JumpDiretion;
    public float JumpTime = 3;

    IWalkAble _walkAble;

    float jumpEndTime;

    public override void OnStart()
    {
        base.OnStart();
        _walkAble = gameObject.GetInterface<IWalkAble>();
        _walkAble.EnableMovement(ControllerState.OnlyY);
        // The deadline is absolute game time: with JumpTime 3, a start at 10s runs until Time.time
        // passes 13.
        jumpEndTime = Time.time + JumpTime;
    }

    public override TaskStatus OnUpdate()
    {
        if (Time.time > jumpEndTime)
        {
            return TaskStatus.Success;
        }
        else
        {
            // Scaling by deltaTime makes JumpDiretion a per-second velocity, so (0,2,0) held for 3
            // seconds moves about 6 units.
            transform.position += Time.deltaTime * JumpDiretion;
            return TaskStatus.Running;

        }
    }

    public override void OnEnd()
    {
        base.OnEnd();
        _walkAble.EnableMovement(ControllerState.OnlyY);
    }

}
