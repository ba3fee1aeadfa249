/*
 * Tests whether the shared InstanceTarget holds a GameObject. Without Invert, a set value succeeds
 * and null fails; with Invert, the two results swap.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;

[TaskCategory("Ai")]
public class AI_Condition_IsHaveTarget : Conditional
{
    public bool Invert;
    public SharedGameObject InstanceTarget;

    public override TaskStatus OnUpdate()
    {
        if (!Invert)
        {
            // Unity's overloaded == makes a destroyed GameObject compare equal to null, so it
            // counts as no target.
            if (InstanceTarget.Value == null)
            {
                return TaskStatus.Failure;
            }
            else
            {
                return TaskStatus.Success;
            }
        }
        else
        {
            if (InstanceTarget.Value == null)
            {
                return TaskStatus.Success;
            }
            else
            {
                return TaskStatus.Failure;
            }
        }


    }
}
