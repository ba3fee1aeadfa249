/*
 * Receives attacks as DamageInfo, exposes a settable DamageInfo property, and raises OnGetAttack.
 */
using System;

public interface IGetAttackAble
{
    DamageInfo DamageInfo { get; set; }

    void GetAttack(DamageInfo damageInfo);
    
    event Action<DamageInfo> OnGetAttack; // 受击事件
}
