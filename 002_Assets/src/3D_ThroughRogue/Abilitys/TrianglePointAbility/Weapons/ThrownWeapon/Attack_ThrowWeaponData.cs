/*
 * Thrown weapon attack. ChargeShoot stores the charge and starts the attack, which removes the
 * weapon from the bag, unequips it and then flies the weapon object itself. Each frame the weapon
 * moves along a direction that gravity bends downward and turns to face it. An attack trigger and
 * a ground trigger follow named points on the weapon. Ground contact through either trigger,
 * FlyTime running out or scene cancellation ends the flight; both triggers are then unsubscribed
 * and pooled. Hits deal damage, slow the weapon and may drop it.
 */
using Combat = GARMERO.Combat;
using System;
using UnityEngine;
using Cysharp.Threading.Tasks;
using GARMERO;

[CreateAssetMenu(fileName = "Attack_ThrowWeaponData", menuName = "GARMEROFrame/UnitData/UnitWeapon/Attack_ThrowWeaponData",
    order = 1)]
public class Attack_ThrowWeaponData : AttackData<Attack_ThrowWeaponData>, IChargeShootAble
{
    public float FlyTime = 4; //飞行时间
    public float FlySpeed = 20; //速度
    public float Gravity = 9; //重力
    public float MaxFallSpeed = 300; //重力最大下落速度
    public TriggerData AttackTrigger; //攻击Trigger
    public TriggerData AttackTriggerFindGround3D;
    /// <summary>
    /// These name the transforms on the equipped weapon where the two triggers are kept each frame.
    /// </summary>
    public readonly string GroundTriggerPointName = "GroundTriggerPoint";
    public readonly string AttackTriggerPointName = "AttackTriggerPoint";

    public float Strenth; //每一击的伤害
    public float MaxChargeSpeed = 2f; //最大放大倍数
    public bool IsThrough = true;
    [Range(0,1)]
    public float ThroughProbilty = 1;
    /// <summary>
    /// Subtracted from the current fly speed on every hit.
    /// </summary>
    public float HitReduceSpeed = 0.1f; //击中物体后增加下落速度
    public BulletImpactRuleData BulletImpactRuleData; //子弹撞击规则数据
    public int Damage; //伤害
    /// <summary>
    /// Set by ground contact through either trigger; it ends the flight loop.
    /// </summary>
    private bool _isCancle; //是不是方向攻击触底了
    private GameObject _preAttacker;
    private float _verticalSpeed;
    private float _chargeNormalize; //按压充能的进度
    private float _flyspeed;

    #region 功能函数

    /// <summary>
    /// Resets the per-throw state; fly speed starts again from FlySpeed, undoing any slowdown from
    /// earlier hits.
    /// </summary>
    public override AttackData InitAttack(GameObject weapon,GameObject holder)
    {
        var selfdata = base.InitAttack(weapon, holder);
        _isCancle = false;
        _preAttacker = holder;
        _verticalSpeed = 0;
        _chargeNormalize = 0;
        _flyspeed = SelfData.FlySpeed;
        return selfdata;
    }

    public override void AttackStart()
    {
        base.AttackStart();
        SpawnAttackFx_Sounds();
        // A failed removal is logged and rethrown, so the flight never starts.
        try
        { 
            Weapon().ToolEquipment().RemoveFromBag().UnEquip();
        }
        catch (Exception e)
        {
            Debug_M.LogErr($"移除背包物品失败:{e.Message}");
            throw;
        }
        
        BeginFly().Forget();
    }

    private async UniTask BeginFly()
    {
        var attackVec = AttackPointTra.position - HoldPointTra.position;
        var attackDir = attackVec.normalized;
        var self = Weapon();
        var beintime = Time.time;
        var attackTriggerPoint =self.GetInterface<IEquipAble>().GetPoint(SelfData.AttackTriggerPointName);
        var groundTriggerPoint = self.GetInterface<IEquipAble>().GetPoint(SelfData.GroundTriggerPointName);
        var trigger =
            SelfData.AttackTrigger.CreateTrigger(self.transform.position, 1,
                _preAttacker.ToolCombat().GetAttackLayerMask(), null,
                $"{self.gameObject}:WeaponTrigger");
        trigger.SubTriggerCallBack(OnAttack);

        var groundTrigger = SelfData.AttackTriggerFindGround3D.CreateTrigger(self.transform.position, 1,
            Combat.CombatManager.GetGroundLayerMask(), null,
            $"{self.gameObject}:WeaponTrigger FindGround");
        groundTrigger.SubTriggerCallBack(OnFindGround);
        // The charge is clamped to between 0.3 and MaxChargeSpeed: 0 becomes 0.3, and 5 becomes 2
        // with the default. At charge 1 the weapon moves at 20 units per second.
        var charge = Mathf.Clamp(_chargeNormalize, 0.3f, SelfData.MaxChargeSpeed);
        while (!_isCancle&&Time.time - beintime < SelfData.FlyTime&&GlobalCancel.GetNotCancle(GlobalCancel.TockenType.NowScene))
        {
            self.transform.position += attackDir * Time.deltaTime * _flyspeed*charge;
            // Fall speed builds by Gravity each second, capped at MaxFallSpeed. It lowers dir.y
            // without renormalizing, so the path steepens while horizontal speed stays the same.
            _verticalSpeed += SelfData.Gravity * Time.deltaTime;
            _verticalSpeed = Mathf.Clamp(_verticalSpeed, 0, SelfData.MaxFallSpeed);
            attackDir.y -= _verticalSpeed * Time.deltaTime;
            // The weapon faces its direction of travel; (1, -1) gives -45 degrees.
            var angle = Mathf.Atan2(attackDir.y, attackDir.x) * Mathf.Rad2Deg;
            var Euler = new Vector3(0, 0, angle);
            self.transform.eulerAngles = Euler;
            trigger.GetGameObject().transform.position = attackTriggerPoint.position;
            trigger.GetGameObject().transform.eulerAngles = Euler;
            groundTrigger.GetGameObject().transform.position = groundTriggerPoint.position;
            await UniTask.Yield(PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene));
        }

        // Callbacks are removed before the triggers return to the pool, so reused triggers do not
        // reach this asset.
        groundTrigger.UnSubTriggerCallBack(OnFindGround);
        trigger.UnSubTriggerCallBack(OnAttack);
        SelfData.AttackTriggerFindGround3D.BackToPool( groundTrigger);
        SelfData.AttackTrigger.BackToPool( trigger);
    }

    private void OnFindGround(GameObject ground)
    {
        _isCancle = true;
    }

    private void OnAttack(GameObject onhit)
    {
        // The attack trigger touching ground also ends the flight, in addition to the ground
        // trigger.
        if (Combat.CombatManager.GetGroundLayerMask().HasLayer(onhit.gameObject.layer)) 
        {
            _isCancle = true;
        }
        var dir = (AttackPointTra.position - HoldPointTra.position).normalized;
        var damageInfo = DamageInfo.Create(_preAttacker, onhit, SelfData.Damage,
            onhit.transform.position, dir,SelfData.Strenth);
        ManagerBase<Combat.CombatManager>.Instance.DoDirectionAttack(ref damageInfo,
            Weapon().transform.position, SelfData.BulletImpactRuleData, out _);
        // A role hit drops the weapon when the roll exceeds ThroughProbilty. At 0.8, about a fifth
        // of role hits set full fall speed; at the default of 1, none do.
        if (SelfData.IsThrough && UnityEngine.Random.Range(0f,1f)>SelfData.ThroughProbilty &&_preAttacker.ToolCombat().GetAttackLayerMask(Combat.CampTag.Role).HasLayer(onhit.layer) )
        {
            _verticalSpeed = SelfData.MaxFallSpeed;
        }
        // Each hit slows the weapon: 20 becomes 19.9, and speed never falls below 0.3.
        _flyspeed = Mathf.Clamp(_flyspeed - SelfData.HitReduceSpeed, 0.3f, 100);
    }

    #endregion

    #region 功能接口


    public void ChargeShoot(float chargeNormalize)
    {
        // The charge is stored first because BeginFly reads it when it starts.
        _chargeNormalize = chargeNormalize;
        AttackStart();
    }

    public bool CanShoot()
    {
        return true;
    }

    public void Reload()
    {
    }

    #endregion
}
