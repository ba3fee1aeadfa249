/*
 * Fails when there is no current target. Otherwise it succeeds only if the target's GameObject
 * layer is in OtherLayerMask, and logs the target's name when it does.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;


[TaskCategory("Ai")]
public class AI_Condition_IsHaveOtherTarget : Conditional
{
    public LayerMask OtherLayerMask;
    IHaveTarget _haveTarget;
    public override void OnStart()
    {
        base.OnStart();
        _haveTarget = gameObject.GetInterface<IHaveTarget>();
    }

    public override TaskStatus OnUpdate()
    {
        var target = _haveTarget.GetTarget();
        if(target == null)
        {
            return TaskStatus.Failure;
        }

        // The test uses the target's layer, not the owner's.
        if (MyTools.HasLayer(OtherLayerMask, target.gameObject.layer))
        {
            Debug_M.Log("AI_Condition_IsHaveOtherTarget:" + target.gameObject.name);

            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;
        }
    }

}
