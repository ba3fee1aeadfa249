/*
 * Does nothing when it starts beyond the base Action's OnStart; it carries an OpenShadow flag that
 * defaults to true.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;


[TaskCategory("Ai")]
public class AI_Action_OpenShadow : Action
{
    public bool OpenShadow = true;

    public override void OnStart()
    {
        base.OnStart();
    }
}
