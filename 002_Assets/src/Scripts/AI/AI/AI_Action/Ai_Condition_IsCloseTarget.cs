/*
 * Succeeds when the shared DistanceTarget is at most closeRange and fails otherwise.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;

[TaskCategory("Ai")]
public class Ai_Condition_IsCloseTarget : Conditional
{
    public SharedFloat DistanceTarget;
    public float closeRange = 0.8f;
    public override TaskStatus OnUpdate()
    {
        // Inclusive: with closeRange 0.8, a distance of exactly 0.8 succeeds.
        if (DistanceTarget.Value <= closeRange)
        {
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;
        }
    }

}
