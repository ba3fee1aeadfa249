/*
 * Plays SoundDatasNormal at the object's position when it starts. It succeeds on its first update
 * without waiting for playback.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;


[TaskCategory("Ai")]
public class AI_Action_PlaySound : Action
{
    public SoundDataNormal SoundDatasNormal;

    public override void OnStart()
    {
        SoundDatasNormal.PlaySound(transform.position);
    }

    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }
}
