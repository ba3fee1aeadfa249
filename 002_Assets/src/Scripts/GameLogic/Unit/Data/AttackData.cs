/*
 * Defines the attack contract a weapon uses, plus a generic base that implements it. A weapon
 * clones each configured template through CloneAttackData, which spawns a copy from
 * ScriptableObjectManager and points its SelfData back at the template. InitAttack then binds the
 * holder, the weapon and the body-point transforms, and clears the state flags. An attack runs
 * AttackShakeBegin or AttackStart, may call AttackStop, and ends with AttackShakeEnd, which raises
 * the cooldown flag and schedules AttackReset on TimeLineManager to clear it. Clear hands the copy
 * back to ScriptableObjectManager.
 */
using GARMERO;
using GARMERO.GameProgress;
using UnityEngine;


public abstract class AttackData : ScriptDataBase, IAttackAble
{
    public abstract AttackData InitAttack(GameObject weapon, GameObject holder);

    public abstract void UnEquip(GameObject holder);


    public abstract void AttackShakeBegin();

    public abstract void AttackStart();
    public abstract void AttackStop();

    public abstract void AttackShakeEnd();

    public abstract bool IsAttacking(bool isFull = true);

    public abstract bool IsAttackCD();

    public abstract float GetAttackBeginDistance();

    public abstract float GetAttackDistance();


    public virtual AttackData CloneAttackData(AttackData self)
    {
        // The base version only spawns a copy. AttackData<T> overrides it to also set SelfData,
        // which every config getter there reads.
        return GameEntry.ScriptableObjectManager.Spawn(self);
    }

    public void Clear()
    {
        GameEntry.ScriptableObjectManager.Release(this);
    }
}

public abstract class AttackData<T> : AttackData where T : ScriptDataBase
{
    public string AttackAnimation = "toattack";
    public string CancleAttackAnimation = "noattack";
    public readonly CameraShakeData ShakeCameraData;
    public readonly FxData[] BeginAttackFx;
    public SoundData[] BeginAttackSounds;
    public SpawnFxPosType SpawnFxPosType;
    public BodyPointType AimPoint;
    public BodyPointType AttackPoint;
    public BodyPointType HoldPoint;
    public float AttackDistance;
    public float AttackBeginDistance;
    public float AttackCD;
    /// <summary>
    /// Holds the template this runtime copy was spawned from. Animation names, distances, cooldown
    /// and fx settings are read through it cast to AttackData&lt;T&gt;, not from this copy's own
    /// fields, so SelfData must be set before any of them run.
    /// </summary>
    public T SelfData;
    protected GameObject holder;
    protected GameObject weapon;
    protected IHaveTarget iHaveTarget;
    protected int currentUseCount;
    protected bool isFullAttacking;
    protected bool isAttacking;
    protected bool _isAttackCD;
    protected Transform AimPointTra, AttackPointTra, HoldPointTra;


    public GameObject Holder()
    {
        return holder;
    }

    public GameObject Weapon()
    {
        return weapon;
    }

    protected virtual string GetAttackAnimation()
    {
        return (this.SelfData as AttackData<T>).AttackAnimation;
    }

    protected virtual string GetCancleAttackAnimation()
    {
        return (this.SelfData as AttackData<T>).CancleAttackAnimation;
    }

    /// <summary>
    /// Resets the holder's attack timer and opens the full attack window, which stays open until
    /// AttackShakeEnd closes it.
    /// </summary>
    public override void AttackShakeBegin()
    {
        // 重置攻击初始时间
        holder.ToolCombat().ResetAttackCd();
        isFullAttacking = true;
        this.holder.GetInterface<IPlayAnimation>().PlayAnimation(GetAttackAnimation());
    }

    public override void AttackStart()
    {
        AttackShakeBegin();
        isAttacking = true;
    }

    public override void AttackStop()
    {
        isAttacking = false;
    }

    /// <summary>
    /// Closes both attack windows and starts the cooldown. _isAttackCD stays true until
    /// TimeLineManager fires AttackReset after the template's AttackCD delay.
    /// </summary>
    public override void AttackShakeEnd()
    {
        isAttacking = false;
        isFullAttacking = false;
        _isAttackCD = true;
        this.holder.GetInterface<IPlayAnimation>().PlayAnimation(GetCancleAttackAnimation());
        Debug_M.Log("取消攻击:" + GetCancleAttackAnimation());
        TimeLineManager.AddTimingAction((this.SelfData as AttackData<T>).AttackCD, AttackReset);
    }

    protected virtual void AttackReset(TimeAction timeAction)
    {
        _isAttackCD = false;
    }

    /// <summary>
    /// Two windows are tracked. isFullAttacking runs from AttackShakeBegin to AttackShakeEnd, and
    /// isAttacking runs from AttackStart to AttackStop or AttackShakeEnd. After AttackStart then
    /// AttackStop, IsAttacking() is still true while IsAttacking(false) is false.
    /// </summary>
    public override bool IsAttacking(bool isFull = true)
    {
        if (isFull)
        {
            return isFullAttacking;
        }
        else
        {
            return isAttacking;
        }
    }

    public override bool IsAttackCD()
    {
        return _isAttackCD;
    }

    public override float GetAttackDistance()
    {
        return (SelfData as AttackData<T>).AttackDistance;
    }

    public override float GetAttackBeginDistance()
    {
        return (SelfData as AttackData<T>).AttackBeginDistance;
    }

    protected virtual void OnHit(GameObject hit)
    {
    }

    protected virtual void ShakeCamera()
    {
        if ((SelfData as AttackData<T>).ShakeCameraData)
            LogicSingleton<Logic_Camera>.Instance.ShakeCamera((SelfData as AttackData<T>).ShakeCameraData);
    }

    /// <summary>
    /// The direction points from the hold point to the attack point. With ShootPoint the fx plays
    /// at the attack point. Otherwise it plays at the current target's position and is skipped when
    /// there is no target. Sounds play at the attack point in both cases.
    /// </summary>
    protected virtual void SpawnAttackFx_Sounds()
    {
        var self = this.SelfData as AttackData<T>;
        var dir = (AttackPointTra.position - HoldPointTra.position).normalized;
        if (self.SpawnFxPosType == SpawnFxPosType.ShootPoint)
        {
            self.BeginAttackFx.PlayFxes(AttackPointTra.position, dir, AttackPointTra);
            self.BeginAttackSounds.PlaySounds(AttackPointTra.position, Speaker : this.holder);
        }
        else
        {
            // 攻击对象
            if (iHaveTarget.GetTarget() != null)
            {
                // 攻击对象画面特效
                self.BeginAttackFx.PlayFxes(iHaveTarget.GetTarget().transform.position, dir, AttackPointTra);
            }
            self.BeginAttackSounds.PlaySounds(AttackPointTra.position, Speaker: this.holder);
        }

    }

    public override AttackData InitAttack(GameObject weapon, GameObject holder)
    {
        this.holder = holder;
        this.weapon = weapon;
        var self = (this.SelfData as AttackData<T>);
        // Each of the three body points is looked up on the holder first, then as a weapon
        // descendant named after the enum member, and finally falls back to the weapon's own
        // transform.
        AimPointTra = this.holder.GetInterface<IBodyPoint>().GetBodyPoint(self.AimPoint);
        if (AimPointTra == null)
        {
            AimPointTra = weapon.transform.FindDeep(self.AimPoint.ToString());
            if (AimPointTra == null)
            {
                AimPointTra = weapon.transform;
            }
        }
        AttackPointTra = this.holder.GetInterface<IBodyPoint>().GetBodyPoint(self.AttackPoint);
        if (AttackPointTra == null)
        {
            AttackPointTra = weapon.transform.FindDeep(self.AttackPoint.ToString());
            if (AttackPointTra == null)
            {
                AttackPointTra = weapon.transform;
            }
        }
        HoldPointTra = this.holder.GetInterface<IBodyPoint>().GetBodyPoint(self.HoldPoint);
        if (HoldPointTra == null)
        {
            HoldPointTra = weapon.transform.FindDeep(self.HoldPoint.ToString());
            if (HoldPointTra == null)
            {
                HoldPointTra = weapon.transform;
            }
        }
        this.iHaveTarget = this.holder.GetInterface<IHaveTarget>();
        isFullAttacking = false;
        isAttacking = false;
        _isAttackCD = false;
        return this;
    }

    public override void UnEquip(GameObject holder)
    {
    }

    public override AttackData CloneAttackData(AttackData self)
    {
        var res = GameEntry.ScriptableObjectManager.Spawn(self) as AttackData<T>;
        res.SelfData = self as T;
        return res;
    }
}
