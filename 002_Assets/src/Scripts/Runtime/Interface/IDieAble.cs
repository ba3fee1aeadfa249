/*
 * Contract for things that die from a DamageInfo, with a settable death flag and an OnDie event.
 */
using System;

public interface IDieAble
{
    bool IsDie { get; set; }
    void Die(DamageInfo damageInfo);

    event Action<DamageInfo> OnDie;
}
