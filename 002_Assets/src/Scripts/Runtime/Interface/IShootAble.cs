/*
 * Attack that fires with Shoot, checks readiness with CanShoot, and reloads.
 */
using UnityEngine;

public interface IShootAble : IAttackAble
{
    void Shoot();
    
    bool CanShoot();
    
    void Reload();
}
