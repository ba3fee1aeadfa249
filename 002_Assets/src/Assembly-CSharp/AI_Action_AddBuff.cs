/*
 * Behavior-tree action that adds the configured BuffData to the owning game object each time the
 * task starts.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using GARMERO.GameProgress;
using UnityEngine;
[TaskCategory("Ai")]
public class AI_Action_AddBuff : Action
{
    public BuffData BuffData;

    public override void OnStart()
    {
        base.OnStart();
        gameObject.AddBuff(BuffData);
    }
}
