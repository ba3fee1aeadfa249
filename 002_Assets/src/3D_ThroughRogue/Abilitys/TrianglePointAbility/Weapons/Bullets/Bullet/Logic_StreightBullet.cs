/*
 * Straight-line bullet: the setters supply the shoot point, hold point, direction and extra speed,
 * then BeginFly starts the flight loop and moves the bullet to the shoot point. On each unpaused
 * frame the loop builds a damage info, asks the combat manager for a directional attack, and casts
 * toward the ground from the hold point over the distance flown so far. A ground hit stops the
 * bullet; otherwise it steps forward. The loop ends when the bullet is cancelled or Duration runs
 * out, and then the bullet goes back to the pool.
 */
using Bullet = GARMERO.Bullet;
using Combat = GARMERO.Combat;
using GARMERO;
using UnityEngine.Events;
using UnityEngine;
using System;
using Cysharp.Threading.Tasks;

/// <summary>
/// 直线射击Bullet
/// </summary>
public class Logic_StreightBullet : LogicBulletBase, Bullet.IBulletOnHit, Bullet.IBulletShootPoint,
    Bullet.IBulletDirection, Bullet.IBulletSpeedAdditive
{
    private float _additiveSpeed;
    private Transform _holdPos;
    private Transform _shootPos;
    private Transform _aimPos;
    private Vector3 _shootDiretion;
    private Action<GameObject> _onHit;
    private Bullet_StreightData _streightData;
    [VContainer.Inject] private WelvavelRogueData _rogueData;
    public override void SetBulletDefault(BulletData bulletData)
    {
        base.SetBulletDefault(bulletData);
        // The cast throws if the asset is not a Bullet_StreightData, because FlyingStrategy reads
        // its fields.
        _streightData = (Bullet_StreightData)bulletData;
    }

    public override void BeginFly(GameObject shooter)
    {
        // base.BeginFly runs FlyingStrategy synchronously up to its first Yield, so that first
        // pass sees the bullet where it was before the move below.
        base.BeginFly(shooter);
        transform.position = _shootPos.position;
    }

    protected override async UniTask FlyingStrategy()
    {
        // This is an absolute deadline: with Duration 2 at Time.time 10, the loop stops once
        // Time.time reaches 12.
        float arrivetime = Time.time + _streightData.Duration;
        _streightData.ShootSound?.PlaySound(_shooter.transform.position, 1f,_shooter);
        // Speed in units per second along the normalized direction, for example 20 + 5 = 25.
        float endSpeed = _streightData.Speed + _additiveSpeed;
        string hitTag = "UnKnown";
        var bulletRender = gameObject;
        
        var dirStart = bulletRender.transform.position;
        var startPos = _holdPos.position;
        bool isCancle = false;
        while (!isCancle  && Time.time < arrivetime)
        {
            if (!GARMERO.GameProgress.GameEntryBase.Instance.IsPause)
            {
                // The distance from the hold point to the bullet becomes the ground cast length,
                // so the cast covers the whole path flown so far.
                var dis = Vector2.Distance(bulletRender.transform.position,_holdPos.position);
                
                int damage = _streightData.Damage;
                if (_shooter.ToolCombat().GetCampType() == Combat.CampType.Player)
                {
                    // Player bullets are scaled by the rogue multiplier and then truncated: 10 *
                    // 1.25 gives 12.
                    damage = (int)(damage * _rogueData.GetRogueData(RogueType.增加射击伤害)
                        .GetResultValue());
                }
                
                var damageInfo = DamageInfo.Create(_shooter, null, damage,
                    bulletRender.transform.position, _shootDiretion,
                    _streightData.Force,_streightData.WoundCd);
                // startPos is the attack origin; after each yield it advances by the same
                // per-frame step the bullet moves.
                if (ManagerBase<Combat.CombatManager>.Instance.DoDirectionAttack(ref damageInfo,
                        startPos, _streightData.BulletImpactRuleData, out var damagedObj))
                {
                    // Penetrating bullets never stop on a damage hit. Other bullets always stop on
                    // armour, and otherwise stop with probability RandomDisapper.
                    if (!_streightData.IsPenetrate&&damagedObj != null)
                    {
                        if (damagedObj.TryGetInterface(out IArmor _))
                        {
                            isCancle = true;
                        }
                        else
                        {
                            // With RandomDisapper at 0.25, roughly a quarter of non-armour hits
                            // end the flight.
                            if (UnityEngine.Random.Range(0f, 1f) < _streightData.RandomDisapper)
                                isCancle = true; //不是穿透子弹有一定概率穿透伤害检测则消失
                        }
                    }
                }

                //使用了投射找到的最近的射线 dis是之前发射点到现在的距离
                if (_streightData.ShootAim.Shoot3DGetNear(_holdPos.position, out var  nearHitRay,
                       (LayerMask)Global.LayerMask.Ground, _shootDiretion,dis,fliter:false))
                {
                    // On a ground hit the bullet stops without stepping further, and the impact
                    // effect plays at the hit point using the hit object's tag.
                    isCancle = true;
                    hitTag = nearHitRay.HitObj.tag;
                    dirStart = nearHitRay.HitPoint;
                    _streightData.BulletImpactRuleData.PlayFx_Sound(dirStart, _shootDiretion, hitTag);
                    // An airborne shooter gets recoil: y is flipped and x is reversed at 0.3
                    // scale, so (1, -1, 0) becomes (-0.3, 1, 0).
                    if (_shooter.TryGetInterface(out IJumpAble jumpAble)&&!jumpAble.IsOnGround())
                    {
                        var invertDir = _shootDiretion;
                        invertDir.y *= -1;
                        invertDir.x *= -0.3f;
                        if (_shooter.TryGetInterface(out GameMain.IGetForceAble forceAble))
                        {
                            DamageInfo forceInfo = new DamageInfo()
                            {
                                strenth = _streightData.ShooterForce,
                                direction = invertDir
                            };
                            forceAble.GetForce(forceInfo);
                        }
                    }
                }
                else
                {
                    // The bullet only moves on frames without a ground hit, so it never steps past
                    // the surface it struck.
                    bulletRender.transform.position += Time.deltaTime * endSpeed * _shootDiretion;
                }
            }
            await UniTask.Yield(PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.Bullet));
            startPos += _shootDiretion * endSpeed*Time.deltaTime;
        }
        ManagerBase<BulletManager>.Instance.BulletToPool(bulletRender);
    }

    public void SetOnHit(Action<GameObject> onHit)
    {
        _onHit = onHit;
    }

    public void SetPoint(Transform shootPos, Transform holdPos = null, Transform aimPos = null)
    {
        _holdPos = holdPos;
        _shootPos = shootPos;
        _aimPos = aimPos;
    }

    public void SetDirection(Vector3 direction)
    {
        // Normalizing keeps endSpeed in units per second whatever length is passed; a zero vector
        // leaves the bullet stationary.
        _shootDiretion = direction.normalized;
    }

    public void AddSpeed(float speed)
    {
        // This replaces the previous bonus instead of adding to it.
        _additiveSpeed = speed;
    }
}
