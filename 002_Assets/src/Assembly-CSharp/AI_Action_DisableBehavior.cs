/*
 * Behavior-tree action that disables the whole owning behavior tree when it starts.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
public class AI_Action_DisableBehavior : Action
{
    public override void OnStart()
    {
        base.OnStart();
        Owner.DisableBehavior();
    }
}
