/*
 * Tracks a unit's health. Init creates CurrentHealth from MaxHealth, Show refills it and clears
 * IsDie, and Hide clears it and drops subscribers. Damage goes through DoDelta, which subtracts
 * and calls Die at zero. GetAttack only records and announces a hit without changing health. Being
 * dead or isGod makes all three ignore input. Init must run before Show or any health method.
 */
using GARMERO;
using GARMERO.Combat;
using GARMERO.Data;
using System;
using UnityEngine;

public class UnitBattleHealth : UnitBase, IGetAttackAble, IDieAble,IHealth
{
    #region Field
    [SerializeField]
    private int maxHealth = 0;
    #endregion

    public bool isGod;

    public int MaxHealth
    {
        get =>maxHealth;
        set => maxHealth=value;
    }

    public bool IsDie { get; set; }

    public int CurrentHealthShow
    {
        // Returns 0 before Init has created CurrentHealth.
        get { if (CurrentHealth == null) return 0;return CurrentHealth.Value; }
    }

    public IntegerVariable CurrentHealth { get; set; }

    public event Action<DamageInfo> OnDie;
    public event Action<DamageInfo> OnGetAttack;
    public DamageInfo DamageInfo { get; set; }

    public override void Init()
    {
        base.Init();
        CurrentHealth = new IntegerVariable(MaxHealth);
    }

    public override void Show()
    {
        this.CurrentHealth.Value = MaxHealth;
        this.IsDie = false;
    }

    public override void Hide()
    {
        this.CurrentHealth.Clear();
        // Subscribers are dropped on Hide, so listeners must subscribe again after each Show.
        this.OnGetAttack = null;
        this.OnDie = null;
    }
    public void GetAttack(DamageInfo damageInfo)
    {
        if (IsDie)
            return;
        if (isGod) return;
        this.DamageInfo = damageInfo;
        OnGetAttack?.Invoke(damageInfo);
    }

    public void Die(DamageInfo damageInfo)
    {
        if (IsDie)
            return;
        if (isGod) return;
        CurrentHealth.Value = 0;
        // Buffs are removed and IsDie is set before OnDie fires, so handlers see a dead unit and a
        // repeated Die returns early.
        this.gameObject.RemoveAllBuff();
        IsDie = true;
        if (damageInfo.vicitim == null)
        {
            damageInfo.vicitim = this.gameObject;
        }
        OnDie?.Invoke(damageInfo);
        this.gameObject.GetInterface<ICampType>()?.SetCampType(dieCampType);
    }

    public CampType dieCampType = CampType.DieThing;

    public void DoDelta(DamageInfo damage)
    {
        if (IsDie) 
            return;
        if (isGod) return;
        // Health is clamped to 0..10000, so with 30 health and 50 damage it becomes 0 and Die
        // runs.
        CurrentHealth.Value = MyMath.Clamp(CurrentHealth.Value - damage.damage, 0, 10000);
        if (CurrentHealth.Value <= 0)
        {
            this.Die(damage);
        }
    }



    public bool IsHealthEmpty()
    {
        return CurrentHealth.Value <= 0;
    }

    public bool IsFullHealth()
    {
        return CurrentHealth.Value == MaxHealth;
    }

    public void ResetHealth(int? maxHealth = null)
    {
        if (maxHealth == null)
        {
            MaxHealth = MaxHealth;
        }
        else
        {
            MaxHealth = maxHealth.Value;
        }
        this.CurrentHealth.Value = MaxHealth;
    }

    public void AddHealth(int health)
    {
        // Raises both maximum and current health by the same amount, so 40/100 gaining 20 becomes
        // 60/120.
        MaxHealth += health;
        CurrentHealth.Value += health;
    }
}
