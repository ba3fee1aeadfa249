/*
 * Succeeds when the shared DistanceTargetZ is below closeRangeZ and fails otherwise.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;


[TaskCategory("Ai")]
public class Ai_Condition_IsCloseTargetZ : Conditional
{
    public SharedFloat DistanceTargetZ;
    public float closeRangeZ = 0.8f;
    public override TaskStatus OnUpdate()
    {
        // Strict, unlike the <= in Ai_Condition_IsCloseTarget: a value of exactly 0.8 fails here.
        if (DistanceTargetZ.Value < closeRangeZ)
        {
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;
        }
    }

}
