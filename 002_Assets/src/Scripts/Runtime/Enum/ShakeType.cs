/// <summary>
/// Values are implicit, 0 to 3 in declaration order, so inserting a member shifts every later
/// value.
/// </summary>
public enum ShakeType
{
    /// <summary>
    /// 普通受击
    /// </summary>
    NormalHit,
    /// <summary>
    /// 玩家受伤
    /// </summary>
    PlayerWound,

    WaveWeapon,
    
    ShootGunShoot
}
