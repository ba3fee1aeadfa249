/*
 * Potato mine that shows flySprite while airborne. When it lands, OnGround creates a detection
 * trigger and switches to onGroundSprite. The first trigger callback arms the blast: it creates a
 * damage trigger from TriggerData, plays FireFx, and hits each target with a knockback attack.
 * After 0.2 seconds, BoomOver returns the triggers and the object to their pools. _isBoom limits
 * each throw to one blast.
 */
using System;
using DG.Tweening;
using GARMERO.Combat;
using UnityEngine;
using Random = UnityEngine.Random;

public class Logic_TuDou_Boom : Logic_Lajiao_Boom
{
    [SerializeField]
    private TriggerData jugdeBoomTrigger;
    
    /// <summary>
    /// Detection trigger created on landing.
    /// </summary>
    private ITriggerObj _triggerObj;

    [SerializeField]
    private SpriteRenderer spriteRenderer;
    
    [SerializeField]
    private Sprite onGroundSprite;
    
    [SerializeField]
    private Sprite flySprite;
    
    
    protected override void OnShow()
    {
        base.OnShow();
        spriteRenderer.sprite = flySprite;
    }

    /// <summary>
    /// Damage trigger created when the mine goes off.
    /// </summary>
    private ITriggerObj _boomTrigger;
    [SerializeField]
    private int strenth = 500;
    
    private bool _isBoom;
    protected override void OnBeginBoom()
    {
        base.OnBeginBoom();
        // Reset on each throw because the object comes back from the pool.
        _isBoom = false;
    }

    protected override void OnGround()
    {
        _triggerObj = jugdeBoomTrigger.CreateTrigger(transform.position, 1, null, holder.ToolCombat().GetCampType(),"trigger");
        _triggerObj.SubTriggerCallBack(OnTrig);
        spriteRenderer.sprite = onGroundSprite;
    }

    private void OnTrig(GameObject trigger)
    {
        // Later callbacks from the detection trigger are ignored once the blast has started.
        if (!_isBoom)
        {
            _isBoom = true;
            _boomTrigger = this.TriggerData.CreateTrigger(transform.position, 1, null, holder.ToolCombat().GetCampType(),"trigger");
            FireFx?.PlayFx(transform.position);
           
            _boomTrigger.SubTriggerCallBack(OnHit);
            // Hits are taken during this 0.2 second window, then everything is cleaned up.
            TimeLineManager.AddTimingAction(0.2f, BoomOver);
        }
    }
    
    protected override void OnHit(GameObject hit)
    {
        // Pushes away from the mine. With the mine at the origin and a target at (3,0,0), dir is
        // (1,0,0) and the damage point is (5,0,0), with force strenth.
        var dir = (hit.transform.position - transform.position).normalized;
        var damageInfo = DamageInfo.Create(holder, null, damage, hit.transform.position + dir * 2, dir, strenth, 0.5f);
        ManagerBase<CombatManager>.Instance.DoDirectionAttack(ref damageInfo, transform.position, null, out _);
    }

    private void BoomOver(TimeAction timeAction)
    {
        this.TriggerData.BackToPool(_triggerObj);
        this.TriggerData.BackToPool(_boomTrigger);
        gameObject.BackToLogicPool();
    }
}
