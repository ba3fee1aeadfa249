/*
 * When flying starts, the bullet moves to the stored shoot point, creates a 2D trigger from its
 * AoE data, subscribes to its hits and registers a timed action lasting Duration. Each update
 * moves the bullet along the set direction, keeps the trigger on it and rescales the trigger. Each
 * trigger hit builds damage pushed away from the bullet centre and passes it to the combat
 * manager. On completion the callback is removed and both trigger and bullet return to their
 * pools. SetPoint and SetDirection supply the values read here, which stay zero if never set.
 */
using Bullet = GARMERO.Bullet;
using Combat = GARMERO.Combat;
using GARMERO;
using UnityEngine;
using Cysharp.Threading.Tasks;

public class Logic_AoeBullet : LogicBulletBase, Bullet.IBulletShootPoint, Bullet.IBulletDirection
{
    
    private Bullet_AoeData _bulletAoeData;
    private ITriggerObj _triggerObj;
    private Vector3 _shootPoint;
    private Vector3 _flyDirection;

    protected override async UniTask FlyingStrategy()
    {

        // The as cast yields null for any other data type, so the following accesses would throw.
        _bulletAoeData = _bulletData as Bullet_AoeData;
        transform.position = _shootPoint;
        _triggerObj = _bulletAoeData.Trigger2D.CreateTrigger(transform.position, 1,
            null, _shooter.ToolCombat().GetCampType(),
            this.gameObject.name + ",AoeTrigger");
        _triggerObj.SubTriggerCallBack(OntriggerObj);
        
        //更新的方法
        TimeLineManager.AddTimingAction(_bulletAoeData.Duration, OnBulletCompelate,
            OnBulletUpdate);

        await UniTask.CompletedTask;
    }

    private void OntriggerObj(GameObject onhit)
    {
        // The knockback direction runs from the bullet centre to the hit object, normalized.
        DamageInfo damageInfo = DamageInfo.Create(_shooter, null, _bulletAoeData.Damage,onhit.transform.position,(onhit.transform.position - transform.position).normalized,_bulletAoeData.Force,_bulletAoeData.WoundCd);
        ManagerBase<Combat.CombatManager>.Instance.DoDirectionAttack(ref damageInfo, transform.position, _bulletAoeData.BulletImpactRuleData,
            out var hitObj);
    }

    private void OnBulletUpdate(TimeAction timeAction)
    {
        transform.position += Time.deltaTime * _bulletAoeData.Speed * _flyDirection;
        // With BeginScale 1, MaxScale 3 and RemainTimeNormalized 0.5, the scale is 2.
        var scale = Mathf.Lerp(_bulletAoeData.BeginScale, _bulletAoeData.MaxScale, timeAction.RemainTimeNormalized);
        _triggerObj.GetGameObject().transform.position = transform.position;
        _triggerObj.GetGameObject().transform.localScale = Vector3.one * scale;
    }

    private void OnBulletCompelate(TimeAction timeAction)
    {
        // Unsubscribing before pooling keeps the reused trigger from calling back into this
        // bullet.
        _triggerObj.UnSubTriggerCallBack(OntriggerObj);
        _bulletAoeData.Trigger2D.BackToPool(_triggerObj);
        ManagerBase<BulletManager>.Instance.BulletToPool(this.gameObject);
    }

    public void SetPoint(Transform shootPos, Transform holdPos = null, Transform aimPos = null)
    {
        // Only the shoot position is kept, and the hold and aim transforms are ignored.
        _shootPoint = shootPos.position;
    }
    
    public void SetDirection(Vector3 direction)
    {
        _flyDirection = direction;
    }

}
