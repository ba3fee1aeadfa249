/*
 * Fires JumpSkill through UseSkill when the task starts. It then stays Running until SkillManager
 * reports that skill id as over, and succeeds.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;
using GARMERO.Combat;
using GARMERO.Data;

[TaskCategory("Ai")]
public class AI_Action_JumpToPoint : Action
{
    public SharedVector3 DirectionTarget;
    public SharedGameObject InstanceTarget;
    public SkillData JumpSkill;
    
    
    private float canJudgeTime = 0.1f;
    /// <summary>
    /// Id returned by UseSkill; it is the only handle OnUpdate uses to poll the skill.
    /// </summary>
    int jumpSkillId;
    public override void OnStart()
    {
        base.OnStart();
        jumpSkillId = gameObject.UseSkill(JumpSkill);
    }
    public override TaskStatus OnUpdate()
    {
        // Succeeds as soon as the skill reports it is over, so the task's length follows the
        // skill's own duration.
        if(SkillManager.Instance.JudgeSkillIsOver(jumpSkillId))
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Running;
 
    }



}
