/*
 * On start, sets the owner's current target to whatever IHaveTarget.GetBeforeTarget returns.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;

[TaskCategory("Ai")]
public class AI_Action_SetBeforeTarget : Action
{
    IHaveTarget _haveTarget;
        
    public override void OnStart()
    {
        base.OnStart();
        _haveTarget = gameObject.GetInterface<IHaveTarget>();
        _haveTarget.SetTarget(_haveTarget.GetBeforeTarget());

    }
}
