/*
 * Behavior-tree action that copies the current target from the object's IHaveTarget into whichever
 * shared variables are bound on every update: distance, z gap, target object, transform and unit
 * direction. When there is no target, or when the task ends, Over clears the target variables and
 * sets the distance to infinity, so distance checks fail. It always returns Running and acts as a
 * continuous feeder for sibling tasks.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using GARMERO.GameProgress;
using UnityEngine;

public class AI_Action_Combat : Action
{
    public SharedFloat DistanceTarget;
    public SharedFloat DistanceTargetZ;
    public SharedGameObject InstanceTarget;
    public SharedTransform TransformTarget;
    public SharedVector3 DirectionTarget;


    /// <summary>
    /// Looked up lazily and reset to null by Over, so the interface is fetched again after each
    /// loss of target.
    /// </summary>
    IHaveTarget _ihaveTarget;

    public override TaskStatus OnUpdate()
    {


        if (_ihaveTarget == null)
        {
            _ihaveTarget = gameObject.GetInterface<IHaveTarget>();
        }

        if (_ihaveTarget.GetTarget() != null)
        {
            Vector3 targetPos = _ihaveTarget.GetTarget().transform.position;
            Vector3 selfPos = transform.position;
            if (DistanceTarget != null)
            {
                float trueDistance = Vector3.Distance(targetPos, selfPos);
                if (Setting<Game25DSetting>.Instance.IsInDistance_Z(targetPos, selfPos))
                {
                    DistanceTarget.Value = trueDistance;
                }
                else
                {
                    // Targets outside the setting's z range are reported one unit farther, so a
                    // true distance of 0.5 becomes 1.5 and fails a 0.8 attack-range check.
                    DistanceTarget.Value = trueDistance + 1;
                }
            }
            if (DistanceTargetZ != null)
            {
                DistanceTargetZ.Value = Mathf.Abs(targetPos.z - selfPos.z);
            }

            if (InstanceTarget != null)
            {
                InstanceTarget.Value = _ihaveTarget.GetTarget();
            }

            if (TransformTarget != null)
            {
                TransformTarget.Value = _ihaveTarget.GetTarget().transform;
            }

            if (DirectionTarget != null)
            {
                DirectionTarget.Value = (targetPos - selfPos).normalized;
            }

        }
        else
        {
            Over();
        }

        return TaskStatus.Running;
    }

    void Over()
    {
        if (InstanceTarget != null)
        {
            InstanceTarget.Value = null;
        }
        if (TransformTarget != null)
        {
            TransformTarget.Value = null;
        }
        if (DistanceTarget != null)
        {
            DistanceTarget.Value = Mathf.Infinity;
        }
        _ihaveTarget = null;
    }


    public override void OnEnd()
    {
        base.OnEnd();
        Over();
    }
}
