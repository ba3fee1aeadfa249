/*
 * Shooting attack asset: the round count is filled from SelfData.MagazineSize on InitAttack and
 * Reload, Shoot fires only while not mid-attack, not cooling down and with rounds left, and each
 * shot spends one round to launch BulletCount bullets fanned around the hold-to-attack-point
 * direction.
 */
using Bullet = GARMERO.Bullet;
using GARMERO;
using UnityEngine;

[CreateAssetMenu(fileName = "Attack_ShotGunShootData", menuName = "GameMain/Weapon/Attack/Attack_ShotGunShootData", order = 1)]
public class Attack_ShotGunShootData : AttackData<Attack_ShotGunShootData>, IShootAble
{
    public BulletData BulletData; //子弹数据
    public int BulletCount = 1; //每次射击的子弹数
    public float SpreadAngle; //散射角度
    public int MagazineSize = 6; //弹夹容量
    public float AddSpeed; //子弹附加速度

    public override AttackData InitAttack(GameObject weapon, GameObject holder)
    {
        var selfdata = base.InitAttack(weapon, holder);
        currentUseCount = SelfData.MagazineSize;
        return selfdata;
    }

    public void Shoot()
    {
        if (!CanShoot()) return;
        AttackStart();
    }

    public bool CanShoot()
    {
        return !isFullAttacking && !_isAttackCD && currentUseCount > 0;
    }

    public void Reload()
    {
        currentUseCount = SelfData.MagazineSize;
    }

    public override void AttackStart()
    {
        base.AttackStart();
        SpawnAttackFx_Sounds();
        ShakeCamera();
        // One round per shot, however many bullets it spawns.
        currentUseCount--;
        var dir = (AttackPointTra.position - HoldPointTra.position).normalized;
        for (int i = 0; i < SelfData.BulletCount; i++)
        {
            // Bullets spread evenly over a fan SpreadAngle wide: count 3 and angle 30 give -15, 0
            // and 15 degrees; a single bullet uses 0, which also avoids dividing by zero.
            var angle = SelfData.BulletCount > 1
                ? Mathf.Lerp(-SelfData.SpreadAngle, SelfData.SpreadAngle, i / (SelfData.BulletCount - 1f)) / 2f
                : 0;
            var bullet = SelfData.BulletData.CreateBullet(AttackPointTra.position);
            if (bullet.TryGetInterface<Bullet.IBulletShootPoint>(out var shootPoint))
                shootPoint.SetPoint(AttackPointTra, HoldPointTra, AimPointTra);
            if (bullet.TryGetInterface<Bullet.IBulletDirection>(out var direction))
                direction.SetDirection(Quaternion.Euler(0, 0, angle) * dir);
            if (bullet.TryGetInterface<Bullet.IBulletSpeedAdditive>(out var speed))
                speed.AddSpeed(SelfData.AddSpeed);
            bullet.GetInterface<Bullet.IBullet>().BeginFly(holder);
        }
    }
}
