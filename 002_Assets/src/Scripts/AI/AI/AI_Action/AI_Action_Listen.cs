/*
 * Retargets the owner on what it hears. While active, each OnListen event sets the IHaveTarget
 * target to the event's Speaker. The task never ends on its own.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;


[TaskCategory("Ai")]
public class AI_Action_Listen : Action
{

    IListenAble _listenAble;

    IHaveTarget _ihaveTarget;



    public override void OnStart()
    {
        _ihaveTarget = gameObject.GetInterface<IHaveTarget>();
        _listenAble = gameObject.GetInterface<IListenAble>();
        // Paired with the removal in OnEnd, so each start adds the handler once and each end
        // removes it.
        _listenAble.OnListen += Onlisten;
    }

    public override TaskStatus OnUpdate()
    {
        // Always Running; a parent task or an abort has to stop it.
        return TaskStatus.Running;
    }



    public override void OnEnd()
    {
        base.OnEnd();
        _listenAble.OnListen -= Onlisten;
    }

    private void Onlisten(OnListenEvent listenEvent)
    {
        _ihaveTarget.SetTarget(listenEvent.Speaker);
    }

}
