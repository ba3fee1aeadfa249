/*
 * Succeeds when the shared AngryValue is strictly above TargetAngryValue and fails otherwise; when
 * IsReset is set, a success also zeroes the value.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;


[TaskCategory("Ai/Juren")]
public class AI_Action_JudgeAngryValue : Conditional
{
    public SharedFloat AngryValue;
    public float TargetAngryValue;
    public bool IsReset = true;

    public override TaskStatus OnUpdate()
    {
        // The comparison is strict, so with TargetAngryValue 10 a value of exactly 10 fails and
        // 10.5 succeeds.
        if (AngryValue.Value > TargetAngryValue)
        {
            if (IsReset)
            {
                AngryValue.Value = 0;
            }

            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;
        }
    }
}
