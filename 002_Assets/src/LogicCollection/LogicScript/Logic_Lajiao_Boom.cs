/*
 * Thrown bomb that arcs from its spawn point to a ground point ahead of the holder, then spawns a
 * fire effect and a damage trigger. OnBeginBoom computes the start, end and raised middle points
 * and starts a timed action whose ticks call Fly and whose end calls OnGround. OnGround then
 * schedules BoomOver through a one-second timing action, and BoomOver releases the trigger.
 */
using GARMERO.Combat;
using GARMERO.GameProgress;
using UnityEngine;

public class Logic_Lajiao_Boom : Logic_BoomBase
{
    [SerializeField] protected int damage = 1000;
    [SerializeField] private float flyHeight = 3;
    [SerializeField] private float distance = 7;
    [SerializeField] private float flyTime = 1f;

    public TriggerData TriggerData;
    public RayData FindGround;
    public FxData FireFx;
    //记录第一次生成的点
    Vector3 _beginpos;
    float _beforeHeight;
    //结束 点
    Vector3 _endPos;
    //中心点 在地面 f
    Vector3 _midHeight;

    //方向
    int _face;
    ITriggerObj _triggerObj;
    protected override void OnBeginBoom()
    {
        _face = holder.GetInterface<IFaceAble>().GetFace();
        _beginpos = transform.position;
        // With a face of -1, the end point lies 7 units left of the start, and a ground hit then
        // replaces only its y.
        _endPos = _beginpos + Vector3.right * distance * _face;

        if (FindGround.Shoot3DGetNear(_endPos, out RayHitData hit))
        {
            _endPos.y = hit.HitPoint.y;
        }

        _midHeight = MyTools.GetBetweenPoint(_beginpos, _endPos, 0.5f) + Vector3.up * flyHeight;

        TimeLineManager.AddTimingAction(flyTime, null, Fly, OnGround);


    }



    void Fly(TimeAction timeAction)
    {
        var pos = MyMath.GetBezierPoint_MidHight(timeAction.Normalized, _beginpos, _midHeight, _endPos);
        transform.position = pos;
    }

    protected virtual void OnGround()
    {
        gameObject.BackToLogicPool();

        var flame = FireFx.PlayFx(transform.position);

        //爆炸
        _triggerObj = TriggerData.CreateTrigger(flame.transform.position, 1, null, holder.ToolCombat().GetCombatInfo().CampType, "trigger");
        _triggerObj.SubTriggerCallBack(OnHit);


        TimeLineManager.AddTimingAction(1f, BoomOver, null);
    }

    protected virtual void OnHit(GameObject hit)
    {
        DamageInfo damageInfo = DamageInfo.Create(holder, hit, damage, hit.transform.position, Vector3.zero);
        CombatManager.Instance.DoAttack(damageInfo);
        // IsDie is checked after DoAttack, so only targets left dead by this hit are tinted black.
        if(hit.TryGetInterface<IDieAble>(out IDieAble die)&&die.IsDie)
        {
            if(hit.TryGetInterface<InterfaceRender.ISetColorAble>(out InterfaceRender.ISetColorAble color))
            {
                color.Color = Color.black;
            }
        }
    }

    void BoomOver(TimeAction timeAction)
    {
        // The bomb unsubscribes before pooling, so a reused trigger does not call back into this
        // bomb's OnHit.
        _triggerObj.UnSubTriggerCallBack(OnHit);
        TriggerData.BackToPool(_triggerObj);
        _triggerObj = null;
    }
}
