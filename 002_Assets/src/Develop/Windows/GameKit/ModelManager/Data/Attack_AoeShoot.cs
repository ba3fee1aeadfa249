/*
 * Lets the shotgun-style shot data act as an area shot by mapping AoeShoot to AttackStart and
 * AoeReload to Reload.
 */
using GARMERO.Combat;
using GARMERO.Frame;
using UnityEngine;

[CreateAssetMenu(fileName = "Attack_AoeShoot", menuName = "GameMain/Weapon/Attack/Attack_AoeShoot", order = 1)]
public class Attack_AoeShoot : Attack_ShotGunShootData, IAoeShoot
{
    public void AoeShoot()
    {
        AttackStart();
    }

    public void AoeReload()
    {
        Reload();
    }
}
