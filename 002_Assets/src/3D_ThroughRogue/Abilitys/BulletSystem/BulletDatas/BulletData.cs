/*
 * Base bullet asset holding the shared impact rule, sound and wound cooldown, and spawning bullets
 * through BulletManager.
 */
using Bullet = GARMERO.Bullet;
using GARMERO;
using UnityEngine;

public abstract class BulletData : GARMERO.Item.ItemData
{
    public  BulletImpactRuleData BulletImpactRuleData; //子弹撞击规则
    public SoundDataNormal ShootSound;
    public float WoundCd;
    public virtual GameObject CreateBullet(Vector3 postion)
    {
        var bullet = ManagerBase<BulletManager>.Instance.CreateBullet(this, postion);
        // Only bullets implementing IBulletDefault receive this data, and others are returned
        // unchanged.
        if (bullet.TryGetInterface<Bullet.IBulletDefault>(out var bulletInterface))
        {
            bulletInterface.SetBulletDefault(this);
        }
        return bullet;
    }
}
