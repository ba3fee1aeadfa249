/*
 * Behavior-tree action that drops the object's target on any update where the target is farther
 * than DisengageDistance, unless the object has either of the two target-is-player buffs. It never
 * finishes and always returns Running.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using GARMERO.GameProgress;
using UnityEngine;
[TaskCategory("Ai")]
public class AI_Action_Check_DisengageDistance : Action
{
    public float DisengageDistance = 17;
    IHaveTarget _haveTarget;
    public override void OnStart()
    {
        base.OnStart();
        _haveTarget = gameObject.GetInterface<IHaveTarget>();
    }

    public override TaskStatus OnUpdate()
    {
        // 距离目标太远时则放弃目标
        if (_haveTarget.GetTarget())
            if (!gameObject.HasBuff(BuffType.Buff_TargetIsPlayerForever) && !gameObject.HasBuff(BuffType.Buff_TargetIsPlayer))
                if (Vector3.Distance(transform.position, _haveTarget.GetTarget().transform.position) > DisengageDistance)
                {
                    // With the default of 17, a target 17.5 units away is dropped.
                    _haveTarget.SetTarget(null);
                }
        return TaskStatus.Running;
    }
}
