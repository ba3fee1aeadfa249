/*
 * Gives the agent a vision trigger. OnStart spawns it from triggerData at the body's mid point,
 * facing the agent's direction and masked to the camps in include. Each trigger callback makes the
 * touched object the agent's target. Each update moves the trigger back onto the mid point and
 * turns it toward the current facing. The trigger goes back to its pool when the agent dies, and
 * OnEnd unsubscribes the callback.
 */
using BehaviorDesigner;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;
using GARMERO.Combat;


[TaskCategory("Ai")]
public class AI_Action_LookTarget : Action
{
    /// <summary>
    /// Camp flags converted into the trigger's attack layer mask; the default combines Role and
    /// Equipment.
    /// </summary>
    public CampTag include = CampTag.Role | CampTag.Equipment;


    public TriggerData triggerData;
    private IBodyPoint _bodyPoint;
    private IFaceAble _faceAble;
    private IDieAble _dieAble;
    private ITriggerObj triggerObj;
    private bool beginFind;
    private IHaveTarget _ihaveTarget;

    public override void OnStart()
    {
        beginFind = false;
        _ihaveTarget = gameObject.GetInterface<IHaveTarget>();
        _bodyPoint = gameObject.GetInterface<IBodyPoint>();
        _faceAble = gameObject.GetInterface<IFlipAble>();
        _dieAble = gameObject.GetInterface<IDieAble>();
        SpawnTrigger();
        _dieAble.OnDie += Ondie;

    }

    private void Ondie(DamageInfo damageInfo)
    {
        triggerData.BackToPool(triggerObj);
    }

    public override TaskStatus OnUpdate()
    {
        UpdateTrigerPos();
        return TaskStatus.Running;
    }



    private void SpawnTrigger()
    {
        Debug_M.Log($"LookTrigger:{include},custom:{CampTag.Role | CampTag.Equipment}");
        triggerObj = triggerData.CreateTrigger(_bodyPoint.GetBodyPoint(BodyPointType.Mid).position, _faceAble.GetFace(), gameObject.ToolCombat().GetAttackLayerMask(include), name: gameObject.name + ":LookTrigger");

        triggerObj.SubTriggerCallBack(OnTrigger);
        beginFind = true;
    }

    private void UpdateTrigerPos()
    {
        if (triggerObj != null)
        {
            var tri = triggerObj.GetGameObject();
            var pos = _bodyPoint.GetBodyPoint(BodyPointType.Mid).position;
            tri.transform.position = pos;
            // The facing value scales Vector3.right, so the trigger turns along world x toward the
            // side the agent faces.
            tri.transform.rotation = MyTools.Angle.RotateToDirection(tri.transform.rotation, Vector3.right * _faceAble.GetFace());
        }
    }

    private void OnTrigger(GameObject target)
    {
        _ihaveTarget.SetTarget(target);
    }

    public override void OnEnd()
    {
        base.OnEnd();
        if (triggerObj != null)
        {
            triggerObj.UnSubTriggerCallBack(OnTrigger);
        }
    }

}
