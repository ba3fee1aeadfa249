using UnityEngine;

/// <summary>
/// 一次攻击的伤害信息（值类型，按值传递；需要改写时用 ref）
/// 由子弹、近战、投掷、爆炸创建，交给 CombatManager.DoAttack / DoDirectionAttack，
/// 再由 IGetAttackAble、IHealth、IDieAble、IGetForceAble 读取
/// </summary>
public struct DamageInfo
{
    /// <summary>
    /// 攻击者
    /// </summary>
    public GameObject attacker;

    /// <summary>
    /// 受击者（为空时由 DoDirectionAttack 的射线或受击者自己填上）
    /// </summary>
    public GameObject vicitim;

    /// <summary>
    /// 伤害值，IHealth.DoDelta 从生命值中减去
    /// </summary>
    public int damage;

    /// <summary>
    /// 击中点
    /// </summary>
    public Vector3 hitpoint;

    /// <summary>
    /// 击中方向（击退方向）
    /// </summary>
    public Vector3 direction;

    /// <summary>
    /// 击退的力量，IGetForceAble 以 direction * strenth 施力
    /// </summary>
    public float strenth;

    /// <summary>
    /// 受击者的受伤冷却，为空时 CombatManager 使用 DefaultWoundCD
    /// </summary>
    public float? woundCd;

    /// <summary>
    /// With strenth 0, direction * strenth is zero, yet UnitPlayerWalk.GetForce still cancels the
    /// victim's jump.
    /// </summary>
    public static DamageInfo Create(GameObject attacker, GameObject vicitim, int damage, Vector3 hitpoint,
        Vector3 direction, float strenth = 0f, float? woundCd = null)
    {
        return new DamageInfo
        {
            attacker = attacker,
            vicitim = vicitim,
            damage = damage,
            hitpoint = hitpoint,
            direction = direction,
            strenth = strenth,
            woundCd = woundCd
        };
    }
}

/// <summary>
/// 修改伤害信息的链式方法：作用在变量本身上并返回它的引用，
/// 所以 info.ChangeVicitim(a).ChangeDamage(0) 两处修改都落在 info 上
/// </summary>
public static class DamageInfoExtension
{
    /// <summary>
    /// 转移受击者（例如肢体把伤害转给僵尸本体）
    /// </summary>
    public static ref DamageInfo ChangeVicitim(this ref DamageInfo damageInfo, GameObject vicitim)
    {
        // A ref this parameter needs a writable variable, so this cannot be called on a property,
        // a readonly field or a returned value such as Create(...); it edits the caller's copy,
        // not a duplicate.
        damageInfo.vicitim = vicitim;
        return ref damageInfo;
    }

    /// <summary>
    /// 改变伤害值
    /// </summary>
    public static ref DamageInfo ChangeDamage(this ref DamageInfo damageInfo, int damage)
    {
        damageInfo.damage = damage;
        return ref damageInfo;
    }
}
