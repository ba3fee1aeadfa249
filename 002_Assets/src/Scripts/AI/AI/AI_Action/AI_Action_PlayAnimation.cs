/*
 * Plays animationName through the object's IPlayAnimation on start. It succeeds on its first
 * update without waiting for the animation.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;


[TaskCategory("Ai")]
public class AI_Action_PlayAnimation : Action
{
    IPlayAnimation _itgPlayAnimation;
    public string animationName;

    public override void OnStart()
    {
        _itgPlayAnimation = gameObject.GetInterface<IPlayAnimation>();
        _itgPlayAnimation.PlayAnimation(animationName);
    }

    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }

}
