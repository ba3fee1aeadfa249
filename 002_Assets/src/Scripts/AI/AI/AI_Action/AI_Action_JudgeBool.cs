/*
 * Compares a blackboard bool with targetValue. The bool is looked up by BoolKey once in OnStart,
 * and its current Value is read on every OnUpdate.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;


[TaskCategory("Ai/Paper")]
public class AI_Action_JudgeBool : Conditional
{
    public string BoolKey = "Angry";
    public bool targetValue;
    GARMERO.Data.IVariable<bool> _isTrue;

    public override void OnStart()
    {
        base.OnStart();
        // _isTrue is only assigned here, so OnStart has to run before the first OnUpdate.
        _isTrue = gameObject.ToolBlackBorad().GetBbData<bool>(BoolKey);
    }

    public override TaskStatus OnUpdate()
    {
        if (_isTrue.Value == targetValue)
        {
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;
        }
    }
}
