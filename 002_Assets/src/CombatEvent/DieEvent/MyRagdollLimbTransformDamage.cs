/*
 * Holds a limb that forwards attacks to its zombie and a setup component that equips a bone with
 * limb parts. AddBase adds a kinematic Rigidbody2D, a HingeJoint2D, a small collider and support
 * components, then either the drop-able limb with health or the forwarding limb, chosen by
 * SelfLimbType.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using Welvavel;
using GameKit.Dependencies.Utilities;
using VContainer;

/// <summary>
/// 触发后伤害
/// </summary>
public class LimbTsfDamage_U : LimbBase, IGetAttackAble
{

    public DamageInfo DamageInfo { get; set; }

    public event Action<DamageInfo> OnGetAttack;

    public void GetAttack(DamageInfo damageInfo)
    {
        // The stored info is retargeted at Zombie, but OnGetAttack subscribers receive the
        // unmodified argument.
        this.DamageInfo = damageInfo.ChangeVicitim(Zombie);
        OnGetAttack?.Invoke(damageInfo);
        GameEntry.CombatManager.DoAttack(this.DamageInfo);
    }
}






public class UnitLimbControl : MonoBehaviour
{
    public LimbType SelfLimbType;

    public enum LimbType
    {
        None,
        Dropable,
        TrasformDamage,
    }

    public void AddBase()
    {
        // None adds no components at all.
        if (SelfLimbType == LimbType.None) return;
        this.gameObject.AddOrGetComponent<Rigidbody2D>().isKinematic = true;
        this.gameObject.AddOrGetComponent<HingeJoint2D>().autoConfigureConnectedAnchor = true;
        // Fixed 0.1 radius, overriding any collider radius already present.
        this.gameObject.AddOrGetComponent<CircleCollider2D>().radius = 0.1f;
        this.gameObject.AddOrGetComponent<UnitCollider2DIn3DSpace>();
        this.gameObject.AddOrGetComponent<UnitCombatFxSound>();

        if (SelfLimbType == LimbType.Dropable)
        {
            this.gameObject.AddOrGetComponent<LimbDropAble_U>();
            this.gameObject.AddOrGetComponent<UnitBattleHealth>();
        }
        else if (SelfLimbType == LimbType.TrasformDamage)
        {
            this.gameObject.AddOrGetComponent<LimbTsfDamage_U>();
        }
    }
}
