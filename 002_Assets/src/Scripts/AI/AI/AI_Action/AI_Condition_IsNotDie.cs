/*
 * Inverts IDieAble.IsDie: Failure while dead, Success otherwise. The interface is fetched in
 * OnStart, which therefore has to run before OnUpdate.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;

[TaskCategory("Ai")]
public class AI_Condition_IsNotDie : Conditional
{
    IDieAble _dieAble;

    public override void OnStart()
    {
        base.OnStart();
        _dieAble = gameObject.GetInterface<IDieAble>();

    }


    public override TaskStatus OnUpdate()
    {
        if (_dieAble.IsDie)
        {
            return TaskStatus.Failure;
        }
        else
        {
            return TaskStatus.Success;
        }
    }



}
